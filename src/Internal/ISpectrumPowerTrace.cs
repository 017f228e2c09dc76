namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum power trace that holds a single waveform and its power units.
    /// </summary>
    internal interface ISpectrumPowerTrace : IBasePowerWaveformTrace, IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the analog waveform of power versus time
        /// </summary>
        public AnalogWaveform<float> AnalogWaveform { get; }
        
        /// <summary>
        /// Gets the y-axis unit
        /// </summary>
        public string PowerUnits { get; }
    }
}
