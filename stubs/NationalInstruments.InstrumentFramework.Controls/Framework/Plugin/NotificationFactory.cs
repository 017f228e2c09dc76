// Stand-in for the host framework's notification factory.
namespace NationalInstruments.InstrumentFramework.Plugin
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Creates notifications.
    /// </summary>
    public static class NotificationFactory
    {
        /// <summary>
        /// Creates a warning meant for the collection; the caller adds it when it applies.
        /// </summary>
        public static INotification AnnounceFromWarning(string title, string message, IInstrumentNotificationCollection notificationCollection, NotificationIdentifier identifier)
        {
            return new Notification(identifier, NotificationType.Warning, title, message);
        }
    }
}
