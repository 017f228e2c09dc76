// Stand-in for the host framework's notification identifiers.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Identifies a notification in an instrument's notification collection.
    /// </summary>
    public enum NotificationIdentifier
    {
        /// <summary>
        /// No identifier.
        /// </summary>
        None = 0,

        /// <summary>
        /// No raw IQ data was available for a capture.
        /// </summary>
        NoRawIQDataAvailable = 1,

        /// <summary>
        /// A reboot needed by the driver was not executed.
        /// </summary>
        NoRebootNotExecuted = 2,
    }
}
