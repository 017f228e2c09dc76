namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents the capabilities of a Self Cal.
    /// </summary>
    public interface ISelfCalCapabilities
    {
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports specifying a range for self calibration.
        /// </summary>
        bool SelfCalRangeSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports selecting steps to omit during self calibration.
        /// </summary>
        bool SelfCalStepsToOmitSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports specifying a range and selecting steps to omit during self calibration.
        /// </summary>
        bool SelfCalRangeStepsToOmitSupported { get; }
        /// <summary>
        /// Gets self cal duration message.
        /// </summary>
        string SelfCalDurationMessage { get; }

        /// <summary>
        /// Gets which self-calibration steps the device can leave out.
        /// </summary>
        ISelfCalStepsToOmitCapabilities SelfCalStepsToOmitCapabilities { get; }
    }
}
