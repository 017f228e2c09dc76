/*
 * Analog-waveform trace whose data is an array of float analog waveforms.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IUnusedToneErrorMeanTrace : IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        public AnalogWaveform<float>[] AnalogWaveforms { get; }
    }
}
