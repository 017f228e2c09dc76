namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum trace that holds a single spectrum and its power units.
    /// </summary>
    internal interface ISpectrumTrace : IBaseSpectrumTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the chart associated with the spectrum trace
        /// </summary>
        public Spectrum<float> Spectrum { get; }

        /// <summary>
        /// Gets the y-axis unit
        /// </summary>
        public string PowerUnits { get; }
    }
}
