// Stand-in for the host framework's instrument notification.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// A message an instrument shows to the user.
    /// </summary>
    public interface INotification
    {
        /// <summary>
        /// Gets the identifier of the notification.
        /// </summary>
        NotificationIdentifier Identifier { get; }

        /// <summary>
        /// Gets the severity.
        /// </summary>
        NotificationType NotificationType { get; }

        /// <summary>
        /// Gets the short title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets when the notification was posted.
        /// </summary>
        DateTime PostedAt { get; }
    }
}
