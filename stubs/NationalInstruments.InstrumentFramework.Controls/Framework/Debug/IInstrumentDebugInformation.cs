// Stand-in for the host framework's debug information of an instrument.
namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>
    /// Marks an instrument that takes part in debugging sessions.
    /// </summary>
    public interface IInstrumentDebugInformation
    {
    }
}
