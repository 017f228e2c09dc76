namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A spectral emission mask trace view model that also carries the power units.
    /// </summary>
    internal interface ISemTraceViewModel : IBaseSpectrumTraceViewModel
    {
        /// <summary>
        /// Units used to label the power values.
        /// </summary>
        string PowerUnits { get; }
    }
}
