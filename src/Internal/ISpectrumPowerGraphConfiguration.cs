namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum power graph configuration with a lock attribute for the y-axis maximum value.
    /// </summary>
    internal interface ISpectrumPowerGraphConfiguration : IPowerGraphConfiguration, IGraphConfiguration
    {
        /// <summary>
        /// Gets the boolean attribute 
        /// </summary>
        IBooleanAttribute YAxisMaximumValueLock { get; }
    }
}
