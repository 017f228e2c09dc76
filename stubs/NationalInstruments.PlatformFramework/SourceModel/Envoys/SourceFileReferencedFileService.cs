// Stand-in for the host's base class of the referenced file service of a source file.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the service of a source file that a document refers to.
    /// </summary>
    public abstract class SourceFileReferencedFileService : EnvoyService, IReferencedFileService
    {
        /// <summary>
        /// Whether the file has changes that are not saved.
        /// </summary>
        public abstract bool IsDirty { get; set; }

        /// <summary>
        /// Whether the file is saved when the document is saved.
        /// </summary>
        public abstract bool Persistent { get; }
    }
}
