// Stand-in for the host framework's notification collection of an instrument.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// The notifications an instrument currently shows.
    /// </summary>
    public interface IInstrumentNotificationCollection
    {
        /// <summary>
        /// Gets the title of the newest notification; empty when there is none.
        /// </summary>
        string NotificationTitle { get; }

        /// <summary>
        /// Gets the description of the newest notification; empty when there is none.
        /// </summary>
        string NotificationDescription { get; }

        /// <summary>
        /// Gets the severity of the newest notification; <see cref="NotificationType.None"/> when there is none.
        /// </summary>
        NotificationType NotificationType { get; }

        /// <summary>
        /// Adds a notification.
        /// </summary>
        void Add(INotification notification);

        /// <summary>
        /// Tells whether the notification is in the collection.
        /// </summary>
        bool Contains(INotification notification);

        /// <summary>
        /// Removes a notification.
        /// </summary>
        void Remove(INotification notification);

        /// <summary>
        /// Removes every notification with the identifier.
        /// </summary>
        void Remove(NotificationIdentifier identifier);

        /// <summary>
        /// Removes every notification.
        /// </summary>
        void Clear();

        /// <summary>
        /// Registers an observer of the collection.
        /// </summary>
        void AddObserver(IInstrumentNotificationCollectionObserver observer);

        /// <summary>
        /// Unregisters an observer of the collection.
        /// </summary>
        void RemoveObserver(IInstrumentNotificationCollectionObserver observer);
    }
}
