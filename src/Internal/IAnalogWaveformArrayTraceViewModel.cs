namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of analog waveform array traces.
    /// </summary>
    internal interface IAnalogWaveformArrayTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
