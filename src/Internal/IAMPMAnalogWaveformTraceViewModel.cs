/*
 * Declares no members beyond the base analog waveform trace view model.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IAMPMAnalogWaveformTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
