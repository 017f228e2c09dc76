// Stand-in for the host framework's observer of an instrument's notifications.
namespace NationalInstruments.InstrumentFramework.Converters
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Receives changes of an <see cref="IInstrumentNotificationCollection"/>.
    /// </summary>
    public interface IInstrumentNotificationCollectionObserver
    {
        /// <summary>
        /// Called after notifications were removed.
        /// </summary>
        void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications);

        /// <summary>
        /// Called after a notification was added.
        /// </summary>
        void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications);

        /// <summary>
        /// Called when the instrument reports an error.
        /// </summary>
        void OnError(IInstrumentNotificationCollection collection, Exception exception, string message);

        /// <summary>
        /// Called when the instrument shows a message.
        /// </summary>
        void OnShowMessage(string title, string message);
    }
}
