/*
 * Drives a test instrument's notification collection and checks how the notifications view model,
 * reached through the summary view model, follows it. While a notification is present, its summary
 * and description are exposed and details are enabled. Clearing the collection disables details,
 * enables history, and keeps the last warning with a time prefix.
 */
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// What the panel's views reach through their view models: the notification details and history.
    /// </summary>
    public class ViewJoinTests
    {
        [Fact]
        public void NotificationSummaryOffersDetailsWhileANotificationIsShownAndHistoryOnceAWarningIsCleared()
        {
            var instrument = TestInstrument.Create();
            var notifications = new InstrumentNotificationsSummaryViewModel(PanelControlsTests.PanelViewModel.Create(instrument)).InstrumentNotificationsViewModel;
            var changed = new List<string>();
            // Records each raised property name so the test can confirm that HistoryEnabled raised
            // a change notification.
            notifications.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            Assert.Equal((false, false), (notifications.DetailsEnabled, notifications.HistoryEnabled));

            instrument.NotificationCollection.Add(new Notification(default, NotificationType.Warning, "Overload", "The input is overloaded."));
            Assert.Equal(("Overload", "The input is overloaded.", true), (notifications.NotificationSummary, notifications.NotificationDescription, notifications.DetailsEnabled));

            // Clearing removes the shown notification, which moves the warning into history.
            instrument.NotificationCollection.Clear();
            Assert.Equal((false, true), (notifications.DetailsEnabled, notifications.HistoryEnabled));
            // The expected text is a bracketed hh:mm:ss time and one non-space token, followed by
            // the warning's description.
            Assert.Matches(@"^\[\d\d:\d\d:\d\d \S+\] The input is overloaded\.$", notifications.LastWarningDescription);
            Assert.Contains(nameof(notifications.HistoryEnabled), changed);
        }
    }
}
