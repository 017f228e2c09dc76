// Stand-in for the host's export of a document type together with its file type.
using System;
using System.ComponentModel.Composition;
using NationalInstruments.Core;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.Shell
{
    /// <summary>
    /// Exports a document type and the file type it is saved as under the contract "DocumentType"; the host
    /// lists document types by it and reads the values below as the export's metadata. The parameters
    /// without a telling name are passed by position.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportDocumentAndFileTypeAttribute : ExportAttribute
    {
        /// <summary>
        /// Registers the document and file type.
        /// </summary>
        public ExportDocumentAndFileTypeAttribute(
            string modelIdentifier,
            Type nameResourceType,
            string nameResourceKey,
            Type fileNameResourceType,
            string fileNameResourceKey,
            Type fileExtensionNameResourceType,
            string fileExtensionNameResourceKey,
            string argument8,
            string fileExtension,
            string argument10,
            bool argument11,
            string argument12,
            double relativeImportance,
            string argument14,
            bool argument15,
            bool argument16,
            string argument17,
            string smallImage,
            string largeImage,
            string argument20,
            bool argument21,
            UserAddableState userAddableState,
            bool argument23,
            bool argument24,
            string argument25,
            string argument26,
            bool argument27,
            bool argument28,
            CodeReadiness argument29,
            string argument30,
            CodeReadiness argument31,
            bool argument32,
            bool argument33)
            : base("DocumentType")
        {
            this.ModelDefinitionType = modelIdentifier;
            this.NameResourceType = nameResourceType;
            this.NameResourceKey = nameResourceKey;
            this.FileNameResourceType = fileNameResourceType;
            this.FileNameResourceKey = fileNameResourceKey;
            this.FileExtensionNameResourceType = fileExtensionNameResourceType;
            this.FileExtensionNameResourceKey = fileExtensionNameResourceKey;
            this.FileExtension = fileExtension;
            this.RelativeImportance = relativeImportance;
        }

        /// <summary>
        /// Gets the model definition type the document type stands for; envoy service factories bind to it.
        /// </summary>
        public string ModelDefinitionType { get; }

        /// <summary>
        /// Gets the resource class that holds the display name.
        /// </summary>
        public Type NameResourceType { get; }

        /// <summary>
        /// Gets the resource key of the display name.
        /// </summary>
        public string NameResourceKey { get; }

        /// <summary>
        /// Gets the resource class that holds the default file name.
        /// </summary>
        public Type FileNameResourceType { get; }

        /// <summary>
        /// Gets the resource key of the default file name.
        /// </summary>
        public string FileNameResourceKey { get; }

        /// <summary>
        /// Gets the resource class that holds the name of the file type.
        /// </summary>
        public Type FileExtensionNameResourceType { get; }

        /// <summary>
        /// Gets the resource key of the name of the file type.
        /// </summary>
        public string FileExtensionNameResourceKey { get; }

        /// <summary>
        /// Gets the extension of the files, with its dot.
        /// </summary>
        public string FileExtension { get; }

        /// <summary>
        /// Gets the importance of the document type relative to all others.
        /// </summary>
        public double RelativeImportance { get; }
    }
}
