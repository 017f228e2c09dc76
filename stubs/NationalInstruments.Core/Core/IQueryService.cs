// Stand-in for the host's instrument query service, handed to mementos and channels.
namespace NationalInstruments.Core
{
    /// <summary>
    /// The services an instrument offers to the objects it owns.
    /// </summary>
    public interface IQueryService
    {
    }
}
