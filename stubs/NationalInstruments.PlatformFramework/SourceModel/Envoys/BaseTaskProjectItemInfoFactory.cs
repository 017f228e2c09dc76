// Stand-in for the host's base class of the factory of the project item information of a task document.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the factory of the project item information of a task document.
    /// </summary>
    public abstract class BaseTaskProjectItemInfoFactory
    {
    }
}
