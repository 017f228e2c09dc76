/*
 * Declares a power waveform trace contract that exposes a float analog waveform.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ITxPTrace : IBasePowerWaveformTrace
    {
        AnalogWaveform<float> AnalogWaveform { get; }
    }
}
