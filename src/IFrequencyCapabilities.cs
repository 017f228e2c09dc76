namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Describes frequency related capabilities of a device.
    /// </summary>
    public interface IFrequencyCapabilities
    {
        /// <summary>
        /// Is Downconverter offset configurable?
        /// </summary>
        bool DownconverterFrequencyOffsetSupported { get; }
        /// <summary>
        /// Is frequency settling configurable?
        /// </summary>
        bool FrequencySettlingSupported { get; }
        /// <summary>
        /// Reports whether the IQ frequency offset can be configured, like the other flags in this
        /// interface.
        /// </summary>
        bool IQFrequencyOffsetSupported { get; }
    }
}
