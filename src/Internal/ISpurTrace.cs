namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spur trace that holds several spectra.
    /// </summary>
    internal interface ISpurTrace : IBaseSpectrumTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the chart associated with the spur trace
        /// </summary>
        public Spectrum<float>[] Spectrums { get; }
    }
}
