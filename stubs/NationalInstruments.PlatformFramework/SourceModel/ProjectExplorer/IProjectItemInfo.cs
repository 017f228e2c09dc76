// Stand-in for the host's envoy service that describes a document as a project item.
namespace NationalInstruments.ProjectExplorer
{
    /// <summary>
    /// Describes a document as an item of the project.
    /// </summary>
    public interface IProjectItemInfo
    {
    }
}
