// Stand-in for the host framework's notification collection: holds what is added and tells its observers.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// The notifications of one instrument.
    /// </summary>
    public sealed class InstrumentNotificationCollection : IInstrumentNotificationCollection
    {
        private readonly List<INotification> _notifications = new List<INotification>();
        private readonly List<IInstrumentNotificationCollectionObserver> _observers = new List<IInstrumentNotificationCollectionObserver>();

        /// <inheritdoc />
        public string NotificationTitle => this._notifications.LastOrDefault()?.Title ?? string.Empty;

        /// <inheritdoc />
        public string NotificationDescription => this._notifications.LastOrDefault()?.Description ?? string.Empty;

        /// <inheritdoc />
        public NotificationType NotificationType => this._notifications.LastOrDefault()?.NotificationType ?? NotificationType.None;

        /// <inheritdoc />
        public void Add(INotification notification)
        {
            if (this._notifications.Contains(notification))
            {
                return;
            }

            this._notifications.Add(notification);
            var all = this._notifications.ToArray();
            foreach (var observer in this._observers.ToArray())
            {
                observer.OnAddNotification(this, notification, all);
            }
        }

        /// <inheritdoc />
        public bool Contains(INotification notification)
        {
            return this._notifications.Contains(notification);
        }

        /// <inheritdoc />
        public void Remove(INotification notification)
        {
            this.RemoveWhere(item => item == notification);
        }

        /// <inheritdoc />
        public void Remove(NotificationIdentifier identifier)
        {
            this.RemoveWhere(item => item.Identifier == identifier);
        }

        /// <inheritdoc />
        public void Clear()
        {
            this.RemoveWhere(item => true);
        }

        /// <inheritdoc />
        public void AddObserver(IInstrumentNotificationCollectionObserver observer)
        {
            this._observers.Add(observer);
        }

        /// <inheritdoc />
        public void RemoveObserver(IInstrumentNotificationCollectionObserver observer)
        {
            this._observers.Remove(observer);
        }

        /// <summary>
        /// Tells the observers about an error of the instrument.
        /// </summary>
        public void ReportError(Exception exception, string message)
        {
            foreach (var observer in this._observers.ToArray())
            {
                observer.OnError(this, exception, message);
            }
        }

        private void RemoveWhere(Func<INotification, bool> predicate)
        {
            var removed = this._notifications.Where(predicate).ToArray();
            if (removed.Length == 0)
            {
                return;
            }

            this._notifications.RemoveAll(item => removed.Contains(item));
            var all = this._notifications.ToArray();
            foreach (var observer in this._observers.ToArray())
            {
                observer.OnUpdateNotifications(this, all, removed);
            }
        }
    }
}
