/*
 * Backs the notification indicator and its two popups. It registers as a notification and finalize
 * observer on the instrument view model, and re-raises that view model's active-document change as
 * its own event, which the popups close on. Every add or update raises property-changed for all
 * bound notification properties. Updates also record the last removed warning as a timestamped
 * history line. The details and history commands each focus their window if it is still loaded and
 * otherwise create and show a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for <see cref="InstrumentNotificationsDetailsView"/> and <see cref="InstrumentNotificationsHistoryView"/>.
    /// </summary>
    internal class InstrumentNotificationsViewModel : BaseViewModel, IInstrumentNotificationCollectionObserver, IFinalizeViewModelObserver
    {
        private readonly IInstrumentViewModelInternal instrumentViewModel;
        /// <summary>
        /// The last window each command opened is kept after closing, which is why IsLoaded is
        /// checked before reuse.
        /// </summary>
        private Window detailsView;
        private Window historyView;

        public InstrumentNotificationsViewModel(IInstrumentViewModelInternal instrumentViewModel)
        {
            this.instrumentViewModel = instrumentViewModel;
            this.instrumentViewModel.AddNotificationObserver(this);
            this.instrumentViewModel.AddFinalizeObserver(this);

            DetailsCommand = new RelayCommand(DetailsCommandHandler);
            HistoryCommand = new RelayCommand(HistoryCommandHandler);

            // Forwarded with this view model as sender and empty arguments, so popups subscribe
            // here rather than to the instrument view model.
            this.instrumentViewModel.ActiveDocumentChangedEvent += (sender, args) => { ActiveDocumentChanged?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Only removed notifications feed the history line; allNotifications is not read here.
        /// </summary>
        public void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications)
        {
            UpdateLastWarning(removedNotifications);
            NotifyNotificationProperties();
        }

        public void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications)
        {
            NotifyNotificationProperties();
        }

        public void OnError(IInstrumentNotificationCollection collection, Exception exception, string message)
        {
        }

        public void OnShowMessage(string title, string message)
        {
        }

        public void FinalizeViewModel()
        {
            instrumentViewModel.RemoveNotificationObserver(this);
        }

        /// <summary>
        /// LastWarningDescription changes here without a notification, so bound text and
        /// HistoryEnabled refresh only on the next notification callback.
        /// </summary>
        public void ClearAll()
        {
            LastWarningDescription = string.Empty;
            detailsView?.Close();
            historyView?.Close();
        }

        private void NotifyNotificationProperties()
        {
            NotifyPropertyChanged(nameof(NotificationSummary));
            NotifyPropertyChanged(nameof(NotificationDescription));
            NotifyPropertyChanged(nameof(NotificationType));
            NotifyPropertyChanged(nameof(LastWarningDescription));
            NotifyPropertyChanged(nameof(DetailsEnabled));
            NotifyPropertyChanged(nameof(HistoryEnabled));
        }       
        
        /// <summary>
        /// Takes the last warning in the removed collection's order; if none was removed the
        /// previous text is kept. Example: a warning posted at 14:05:09 with description "Overload"
        /// becomes "[02:05:09 PM] Overload" in an en-US culture.
        /// </summary>
        private void UpdateLastWarning(IReadOnlyCollection<INotification> removedNotifications)
        {
            var lastWarning = removedNotifications.LastOrDefault(notification => notification.NotificationType == NotificationType.Warning);
            if (lastWarning != null)
            {
                LastWarningDescription = $"[{lastWarning.PostedAt:hh:mm:ss tt}] {lastWarning.Description}";
            }
        }

        public event EventHandler ActiveDocumentChanged;
        public ICommand DetailsCommand { get; }
        public ICommand HistoryCommand { get; }

        /// <summary>
        /// A parameter that is not a FrameworkElement reaches the view as null; the window is owned
        /// by the application's main window.
        /// </summary>
        private void DetailsCommandHandler(object commandParameter)
        {
            if (detailsView == null || !detailsView.IsLoaded)
            {
                detailsView = new InstrumentNotificationsDetailsView(this, commandParameter as FrameworkElement) { Owner = Application.Current.MainWindow };
                detailsView.Show();
            }
            else
            {
                detailsView.Focus();
            }
        }

        private void HistoryCommandHandler(object commandParameter)
        {
            if (historyView == null || !historyView.IsLoaded)
            {
                historyView = new InstrumentNotificationsHistoryView(this, commandParameter as FrameworkElement) { Owner = Application.Current.MainWindow };
                historyView.Show();
            }
            else
            {
                historyView.Focus();
            }
        }

        public string NotificationSummary 
        {
            get
            {
                var summary = instrumentViewModel.Instrument.NotificationCollection.NotificationTitle;

                // Only an exactly empty title falls back to DefaultSummary; a null title is
                // returned as is, whereas NotificationDescription treats null as missing too.
                return summary != string.Empty ? summary : DefaultSummary;
            }
        }
        public string NotificationDescription
        {
            get
            {
                var description= instrumentViewModel.Instrument.NotificationCollection.NotificationDescription;
                return !string.IsNullOrEmpty(description) 
                    ? description
                    : DefaultSummary;
            }
        }
        public NotificationType NotificationType => instrumentViewModel.Instrument.NotificationCollection.NotificationType;
        public string LastWarningDescription { get; private set; }
        /// <summary>
        /// This is the only property here that checks for a missing instrument; it is true for any
        /// notification type other than None.
        /// </summary>
        public bool DetailsEnabled => instrumentViewModel?.Instrument != null
                                      && instrumentViewModel.Instrument.NotificationCollection.NotificationType != NotificationType.None;
        /// <summary>
        /// True from the first recorded warning until ClearAll empties the text.
        /// </summary>
        public bool HistoryEnabled => !string.IsNullOrEmpty(LastWarningDescription);
        /// <summary>
        /// Picks the no-warning or the no-error-or-warning text depending on whether the memento's
        /// monitor mode, checked against its debug status, counts as monitor mode.
        /// </summary>
        private string DefaultSummary => instrumentViewModel.InstrumentMemento.MonitorMode.CurrentValue.IsMonitorMode(instrumentViewModel.InstrumentMemento.DebugStatus.CurrentValue) 
            ? Resources.Strings.NoWarningSummary 
            : Resources.Strings.NoErrorWarningSummary;
    }
}
