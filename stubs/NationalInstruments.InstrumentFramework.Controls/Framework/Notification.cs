// Stand-in for the host framework's notification object.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// A notification with fixed content.
    /// </summary>
    public sealed class Notification : INotification
    {
        /// <summary>
        /// Initializes a notification posted now.
        /// </summary>
        public Notification(NotificationIdentifier identifier, NotificationType notificationType, string title, string description)
        {
            this.Identifier = identifier;
            this.NotificationType = notificationType;
            this.Title = title;
            this.Description = description;
            this.PostedAt = DateTime.Now;
        }

        /// <inheritdoc />
        public NotificationIdentifier Identifier { get; }

        /// <inheritdoc />
        public NotificationType NotificationType { get; }

        /// <inheritdoc />
        public string Title { get; }

        /// <inheritdoc />
        public string Description { get; }

        /// <inheritdoc />
        public DateTime PostedAt { get; }
    }
}
