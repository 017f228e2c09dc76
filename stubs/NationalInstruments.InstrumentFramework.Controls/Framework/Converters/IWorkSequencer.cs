// Stand-in for the host framework's work sequencer, which orders an instrument's background work.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Orders the background work of one instrument.
    /// </summary>
    public interface IWorkSequencer
    {
    }
}
