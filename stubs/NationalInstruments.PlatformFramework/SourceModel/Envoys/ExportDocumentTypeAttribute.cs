// Stand-in for the host's export of a document type.
using System;
using NationalInstruments.Core;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Registers a document type. The host reads the values when it lists document types; the parameters
    /// without a telling name are passed by position.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportDocumentTypeAttribute : Attribute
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
        {
        }
    }
}
