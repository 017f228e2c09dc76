// Stand-in for the host framework's marker of saved instrument state.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Marks an object that holds saved instrument state.
    /// </summary>
    public interface IMemento
    {
    }
}
