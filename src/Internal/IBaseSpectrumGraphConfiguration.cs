namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum graph settings combine the power and general graph contracts with a frequency axis
    /// type.
    /// </summary>
    internal interface IBaseSpectrumGraphConfiguration : IPowerGraphConfiguration, IGraphConfiguration
    {
        /// <summary>
        /// This is the x axis type attribute for the spectrum graph.
        /// </summary>
        IEnumAttribute<FrequencyAxisTypeEnum> XAxisTypeAttribute { get; }
    }
}
