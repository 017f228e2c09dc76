namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// SEM trace that holds the measured spectrum, the absolute and relative mask spectra, and the
    /// power units.
    /// </summary>
    internal interface ISemTrace : IBaseSpectrumTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the SEM trace.
        /// </summary>
        public Spectrum<float> SemSpectrum { get; }

        /// <summary>
        /// Gets the absolute masks trace.
        /// </summary>
        public Spectrum<float> AbsoluteMaskSpectrum { get; }

        /// <summary>
        /// Gets the relative masks trace.
        /// </summary>
        public Spectrum<float> RelativeMaskSpectrum { get; }

        /// <summary>
        /// Gets the y-axis unit
        /// </summary>
        public string PowerUnits { get; }
    }
}
