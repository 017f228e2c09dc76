
/*
 * Analog-waveform trace whose data is a single float analog waveform.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IModAccFrequencyTrace : IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        public AnalogWaveform<float> AnalogWaveform { get; }
    }
}
