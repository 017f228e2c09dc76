// Stand-in for the host's envoy service that gives a project item its context menu entries.
namespace NationalInstruments.ProjectExplorer
{
    /// <summary>
    /// Gives a project item its context menu entries.
    /// </summary>
    public interface IProjectItemProvideContextMenuItems
    {
    }
}
