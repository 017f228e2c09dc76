// Stand-in for the host's export of a document type.
using System;
using System.ComponentModel.Composition;
using NationalInstruments.Core;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Exports a document type under the contract "DocumentType"; the host lists document types by it and
    /// reads the values below as the export's metadata. The parameters without a telling name are passed by
    /// position.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportDocumentTypeAttribute : ExportAttribute
    {
        /// <summary>
        /// Registers the document type.
        /// </summary>
        public ExportDocumentTypeAttribute(
            Type resourceType,
            string modelDefinitionType,
            string argument3,
            string argument4,
            string argument5,
            string personalityName,
            bool isUserAddable,
            UserAddableState userAddableState,
            bool hasPropertyPage,
            double relativeImportance,
            bool enableDragFileContainingMultipleObjects,
            string smallImage = null,
            string largeImage = null,
            bool argument14 = false,
            CodeReadiness argument15 = default,
            string argument16 = null,
            bool argument17 = false,
            CodeReadiness argument18 = default)
            : base("DocumentType")
        {
            this.ModelDefinitionType = modelDefinitionType;
            this.RelativeImportance = relativeImportance;
        }

        /// <summary>
        /// Gets the model definition type the document type stands for; envoy service factories bind to it.
        /// </summary>
        public string ModelDefinitionType { get; }

        /// <summary>
        /// Gets the importance of the document type relative to all others.
        /// </summary>
        public double RelativeImportance { get; }
    }
}
