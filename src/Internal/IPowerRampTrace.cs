namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// PowerRampTrace interface.
    /// </summary>
    internal interface IPowerRampTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// PowerRampTrace waveform.
        /// </summary>
        AnalogWaveform<float>[] AnalogWaveforms { get; }
    }
}
