// Stand-in for the host's envoy service that reports the files a document refers to.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// The envoy service of a file a document refers to.
    /// </summary>
    public interface IReferencedFileService
    {
        /// <summary>
        /// Whether the file has changes that are not saved.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Whether the file is saved when the document is saved.
        /// </summary>
        bool Persistent { get; }
    }
}
