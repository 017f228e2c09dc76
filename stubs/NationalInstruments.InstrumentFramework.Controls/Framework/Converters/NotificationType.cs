// Stand-in for the host framework's notification severity.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Severity of a notification.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// No notification.
        /// </summary>
        None = 0,

        /// <summary>
        /// A warning.
        /// </summary>
        Warning = 1,
    }
}
