namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Where the X values of an analog waveform trace come from.
    /// </summary>
    internal enum AxisDataSource
    {
        /// <summary>
        /// The X values are the sample times given by the timing of each waveform.
        /// </summary>
        WaveformTimingData,
    }
}
