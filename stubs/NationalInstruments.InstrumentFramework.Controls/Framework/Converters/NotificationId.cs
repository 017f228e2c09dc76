// Stand-in for the host framework's driver-side notification identifiers.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Identifies notifications raised by driver operations; converts to <see cref="NotificationIdentifier"/>.
    /// </summary>
    public enum NotificationId
    {
        /// <summary>
        /// A reboot needed by the driver was not executed.
        /// </summary>
        NoRebootNotExecuted = NotificationIdentifier.NoRebootNotExecuted,
    }
}
