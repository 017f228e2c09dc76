// Stand-in for the host's base class of the document type of a unified task document.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the document type of a unified task document.
    /// </summary>
    public abstract class BaseUnifiedTaskDocumentType
    {
        /// <summary>
        /// The soft front panel shown for the document by default.
        /// </summary>
        protected abstract string DefaultSoftFrontPanel { get; }
    }
}
