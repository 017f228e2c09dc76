// Stand-in for the host's export of a document type together with its file type.
using System;
using NationalInstruments.Core;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.Shell
{
    /// <summary>
    /// Registers a document type and the file type it is saved as. The host reads the values when it lists
    /// document types; the parameters without a telling name are passed by position.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportDocumentAndFileTypeAttribute : Attribute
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
        {
        }
    }
}
