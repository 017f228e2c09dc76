namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Power versus time trace that holds one waveform for each segment.
    /// </summary>
    internal interface IPAVTAllSegmentsTrace : IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the y axis label corresponding to the index selector in the viewer
        /// </summary>
        public string YAxisLabel { get; }
        
        /// <summary>
        /// Gets the analog waveforms of power versus time for all segments
        /// </summary>
        public AnalogWaveform<float>[] AnalogWaveforms { get; }
    }
}
