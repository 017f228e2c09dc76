using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View Model class for Notification Summary.
    /// </summary>
    internal sealed class InstrumentNotificationsSummaryViewModel : BaseViewModel, IInstrumentNotificationCollectionObserver, IFinalizeViewModelObserver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentNotificationsSummaryViewModel"/> class.
        /// </summary>
        /// <param name="instrumentViewModel">Instrument ViewModel object.</param>
        public InstrumentNotificationsSummaryViewModel(IInstrumentViewModelInternal instrumentViewModel)
        {
            // Attach notifications
            _instrumentViewModel = instrumentViewModel;
            // Registers for notification changes and for finalization. FinalizeViewModel removes
            // the notification observer again, so the instrument view model stops holding this
            // instance.
            _instrumentViewModel.AddNotificationObserver(this);
            _instrumentViewModel.AddFinalizeObserver(this);
            // The details and history windows are built from the same instrument view model, so
            // they show the notification collection that the summary shows.
            InstrumentNotificationsViewModel = new InstrumentNotificationsViewModel(_instrumentViewModel);
        }

        /// <summary>
        /// Gets the view model of the notification details and history windows.
        /// </summary>
        public InstrumentNotificationsViewModel InstrumentNotificationsViewModel { get; }

        /// <summary>
        /// Gets the summary shown.
        /// </summary>
        public string NotificationSummary
        {
            get
            {
                // The collection's title is used as the summary. An empty title means nothing is
                // reported, and the default text is shown instead.
                string notificationTitle = _instrumentViewModel.Instrument.NotificationCollection.NotificationTitle;

                return notificationTitle != string.Empty ? notificationTitle : DefaultSummary;
            }
        }

        /// <summary>
        /// Gets the summary available when there are no notifications reported by the instrument.
        /// </summary>
        private string DefaultSummary
        {
            get
            {
                // Monitor mode uses a no-warning text, other modes a no-error-or-warning text. The
                // check depends on both monitor mode and debug status.
                if (_instrumentViewModel.InstrumentMemento.MonitorMode.CurrentValue.IsMonitorMode(_instrumentViewModel.InstrumentMemento.DebugStatus.CurrentValue))
                {
                    return Strings.NoWarningSummary;
                }

                return Strings.NoErrorWarningSummary;
            }
        }

        /// <summary>
        /// Called when the notification collection is updated.
        /// </summary>
        /// <param name="collection">Notification collection instance.</param>
        /// <param name="allNotifications">Notification instance.</param>
        /// <param name="removedNotifications">Notification instance that should be removed.</param>
        public void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications)
        {
            NotifyNotificationProperties();
        }

        /// <summary>
        /// Called when the notification is added to the collection.
        /// </summary>
        /// <param name="collection">Notification collection instance.</param>
        /// <param name="notification">Notification instance.</param>
        /// <param name="allNotifications">Notification instance that should be added.</param>
        public void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications)
        {
            NotifyNotificationProperties();
        }

        /// <summary>
        /// Called when the given exception occurs.
        /// </summary>
        /// <param name="collection">Notification collection instance.</param>
        /// <param name="exception">Exception instance.</param>
        /// <param name="message">Exception message instance.</param>
        public void OnError(IInstrumentNotificationCollection collection, Exception exception, string message)
        {
        }

        /// <summary>
        /// Called when the message is shown.
        /// </summary>
        /// <param name="title">Notification title instance.</param>
        /// <param name="message">Message instance.</param>
        public void OnShowMessage(string title, string message)
        {
        }

        /// <summary>
        /// Finalizes view model.
        /// </summary>
        public void FinalizeViewModel()
        {
            // Only the notification observer is removed here; the finalize observer added in the
            // constructor is left registered.
            _instrumentViewModel.RemoveNotificationObserver(this);
        }

        /// <summary>
        /// Clears all notifications.
        /// </summary>
        public void ClearAll()
        {
            InstrumentNotificationsViewModel.ClearAll();
        }

        /// <summary>
        /// Notify the related properties.
        /// </summary>
        private void NotifyNotificationProperties()
        {
            NotifyPropertyChanged(nameof(NotificationSummary));
        }

        /// <summary>
        /// Contains the instrument view model.
        /// </summary>
        private readonly IInstrumentViewModelInternal _instrumentViewModel;
    }
}
