/*
 * Adds nothing to ITraceViewModel; the AMPM analog waveform view models extend it.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IBaseAnalogWaveformTraceViewModel : ITraceViewModel
    {
    }
}
