// Stand-in for the host's base class of the document type of a task that is not saved in a file of its own.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the document type of a task that is not saved in a file of its own.
    /// </summary>
    public abstract class BaseNonFileBackedTaskDocumentType
    {
    }
}
