using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Implements the ViewModel layer of the Debug Configuration MVVM tab.
    /// </summary>
    public class DebugConfigurationViewModel : BaseViewModel, IFinalizeViewModelObserver
    {
        private readonly InstrumentViewModel _instrumentViewModel;
        private readonly MonitorModeSettingsViewModel _monitorModeSettingsViewModel;
        private string _instrumentDebugState;
        private bool _isRequestControlButtonVisible;
        private bool _isMonitorModeSettingsButtonEnabled;
        private IViewModelAttributeActionList _attributeNotificationList;
        private bool _isRevertButtonVisible;
        private Window _monitorModeSettingsView;

        /// <summary>
        /// Initializes a new instance of the DebugConfigurationViewModel class.
        /// </summary>
        /// <param name="instrumentViewModel">The view model for the associated Instrument.</param>
        public DebugConfigurationViewModel(IInstrumentViewModel instrumentViewModel)
        {
            // The cast requires the concrete InstrumentViewModel; any other IInstrumentViewModel
            // implementation throws InvalidCastException here.
            _instrumentViewModel = (InstrumentViewModel)instrumentViewModel;
            DebugModeChangeCommand = new RelayCommand(DebugModeChangeHandler);
            LaunchMonitorModeSettings = new RelayCommand(CreateMonitorModeSettingsView);

            var instrumentMemento = _instrumentViewModel.InstrumentMemento;
            // The CanExecute check reads IsRevertAvailable each time WPF requeries the command, so
            // the Revert button follows the memento's current state rather than a value fixed at
            // construction.
            RevertCommand = new RelayCommand(Revert, o => { return instrumentMemento.RevertConfiguration.IsRevertAvailable; });

            // Registration comes before the first status update so that later MonitorMode or
            // DebugStatus changes also reach the view.
            RegisterAttributeNotificationLists();
            // This first call fills the status text and button states. No settings window exists
            // yet, so closing it here does nothing.
            UpdateInstrumentDebugStatusInView();
            _monitorModeSettingsViewModel = new MonitorModeSettingsViewModel(_instrumentViewModel.InstrumentMemento.MonitorModeSettings, _instrumentViewModel);
        }
        #region Public

        /// <summary>
        /// Gets the debug mode change command.
        /// </summary>
        public ICommand DebugModeChangeCommand { get; private set; }

        /// <summary>
        /// Gets the launch monitor mode settings command.
        /// </summary>
        public ICommand LaunchMonitorModeSettings { get; private set; }

        /// <summary>
        /// Gets the RevertCommand of view model.
        /// </summary>
        public ICommand RevertCommand { get; private set; }

        #endregion Public

        #region Properties

        /// <summary>
        /// Gets or sets the status string.
        /// </summary>
        public string InstrumentDebugState
        {
            get
            {
                return _instrumentDebugState;
            }

            set
            {
                if (_instrumentDebugState != value)
                {
                    _instrumentDebugState = value;
                    NotifyPropertyChanged(nameof(InstrumentDebugState));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Request Control button should be visible.
        /// </summary>
        public bool IsRequestControlButtonVisible
        {
            get
            {
                return _isRequestControlButtonVisible;
            }

            set
            {
                if (_isRequestControlButtonVisible != value)
                {
                    _isRequestControlButtonVisible = value;
                    NotifyPropertyChanged(nameof(IsRequestControlButtonVisible));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether revert button should be visible or not.
        /// </summary>
        public bool IsRevertButtonVisible
		{
            get
            {
                return _isRevertButtonVisible;
            }

            private set
            {
                if (_isRevertButtonVisible != value)
                {
                    _isRevertButtonVisible = value;
                    NotifyPropertyChanged(nameof(IsRevertButtonVisible));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Monitor Mode Settings button should be enabled.
        /// </summary>
        public bool IsMonitorModeSettingsButtonEnabled
        {
            get
            {
                return _isMonitorModeSettingsButtonEnabled;
            }

            set
            {
                if (_isMonitorModeSettingsButtonEnabled != value)
                {
                    _isMonitorModeSettingsButtonEnabled = value;
                    NotifyPropertyChanged(nameof(IsMonitorModeSettingsButtonEnabled));
                }
            }
        }
        #endregion Properties

        #region IFinalizeViewModelObserver Implementation
        /// <summary>
        /// Performs the tasks defined by the instances of this class.
        /// </summary>
        public void FinalizeViewModel()
        {
            UnregisterAttributeNotificationList();
            DisposeMonitorModeSettings();
        }
        #endregion

        #region View Update

        /// <summary>
        /// Change the text of the block in the status bar and change the
        /// visibility of the Request Control button, the Revert button and the state of the Monitor Mode Settings button.
        /// Also closes the monitor mode settings window when monitor mode is no longer enabled.
        /// </summary>
        public void UpdateInstrumentDebugStatusInView()
        {
            // The state combines the monitor mode value with the debug status, and each value of
            // the state maps to one label and one set of button states below.
            var currentDebugState = MonitorModeUtility.GetInstrumentDebugState(_instrumentViewModel.InstrumentMemento.MonitorMode.CurrentValue,
                                                                            _instrumentViewModel.InstrumentMemento.DebugStatus.CurrentValue);

            if (currentDebugState == Debug.InstrumentDebugState.MonitorModeEnabled)
            {
                InstrumentDebugState = Resources.Strings.MonitorModeStatusLabel;
            }
            else if (currentDebugState == Debug.InstrumentDebugState.WaitingForSessions)
            {
                InstrumentDebugState = Resources.Strings.WaitingForSessionsStatusLabel;
            }
            else if (currentDebugState == Debug.InstrumentDebugState.DebugControllerAttached)
            {
                InstrumentDebugState = Resources.Strings.DebugControllerStatusLabel;
            }
            else
            {
                // Any other state shows no status text.
                InstrumentDebugState = string.Empty;
            }

            // Request Control is offered while monitoring or waiting for sessions, but not while a
            // debug controller is attached.
            IsRequestControlButtonVisible = currentDebugState == Debug.InstrumentDebugState.MonitorModeEnabled ||
                                            currentDebugState == Debug.InstrumentDebugState.WaitingForSessions;

            IsMonitorModeSettingsButtonEnabled = currentDebugState == Debug.InstrumentDebugState.MonitorModeEnabled;
            // Revert is shown only while a debug controller is attached. Whether it can run still
            // depends on the command's IsRevertAvailable check.
            IsRevertButtonVisible = currentDebugState == Debug.InstrumentDebugState.DebugControllerAttached;

            // This runs on every status update, so the settings window cannot stay open after
            // monitor mode ends.
            UpdateMonitorModeSettingsWindowVisibility(currentDebugState);
        }

        /// <summary>
        /// Forwards the changed attributes to the monitor mode settings view model.
        /// </summary>
        /// <param name="instrument">Instrument which called OnChangeAttributes.</param>
        /// <param name="changedAttributes">Attributes the instrument considers changed.</param>
        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> changedAttributes)
        {
            // The settings view model is created in the constructor, so every attribute change is
            // forwarded to it whether or not its window is open.
            _monitorModeSettingsViewModel.OnChangeAttributes(instrument, changedAttributes);
        }
        #endregion View Update

        #region Private
        /// <summary>
        /// Registers to update the view when particular attributes change.
        /// </summary>
        private void RegisterAttributeNotificationLists()
        {
            _attributeNotificationList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            // The debug state is derived from both MonitorMode and DebugStatus, so a change to
            // either must rerun the same update.
            _attributeNotificationList.Add(_instrumentViewModel.InstrumentMemento.MonitorMode, UpdateInstrumentDebugStatusInView);
            _attributeNotificationList.Add(_instrumentViewModel.InstrumentMemento.DebugStatus, UpdateInstrumentDebugStatusInView);

            // The list must be removed through UnregisterAttributeNotificationList when the view
            // model is finalized, or the instrument keeps calling back into this object.
            _instrumentViewModel.AddAttributeActionList(_attributeNotificationList);
        }

        private void UnregisterAttributeNotificationList()
        {
            // This removes the same list instance that was added at registration.
            _instrumentViewModel.RemoveAttributeActionList(_attributeNotificationList);
        }

        private void UpdateMonitorModeSettingsWindowVisibility(Debug.InstrumentDebugState state)
        {
            if (state != Debug.InstrumentDebugState.MonitorModeEnabled)
            {
                // The window may never have been opened, hence the null check.
                _monitorModeSettingsView?.Close();
            }
        }

        private void DebugModeChangeHandler(object obj)
        {
            _instrumentViewModel.OnInstrumentModeChangeRequested();
        }

        private void CreateMonitorModeSettingsView(object commandParameter)
        {
            // A closed WPF window cannot be shown again, and after closing, IsLoaded is false. A
            // new window is built in that case, and an open one is reused.
            if (_monitorModeSettingsView == null || !_monitorModeSettingsView.IsLoaded)
            {
                // The button passed as the command parameter goes to the view. Owning the window
                // by the main window keeps it above the main window and minimizes it with the main
                // window.
                _monitorModeSettingsView = new MonitorModeSettingsView(_monitorModeSettingsViewModel, commandParameter as FrameworkElement)
                {
                    Owner = Application.Current.MainWindow,
                };
                _monitorModeSettingsView.Show();
            }
            else
            {
                // Bringing the open window forward keeps a second settings window from being
                // created.
                _monitorModeSettingsView.Focus();
            }
        }

        private void Revert(object obj)
        {
            // This loads the stored configuration back into the instrument. The command's
            // CanExecute only allows it while the memento reports that a revert is available.
            _instrumentViewModel.InstrumentMemento.RevertConfiguration.Load(_instrumentViewModel.Instrument);
        }

        private void DisposeMonitorModeSettings()
        {
            // The window binds to the settings view model, so the window is closed before that
            // view model is disposed.
            _monitorModeSettingsView?.Close();
            _monitorModeSettingsViewModel.Dispose();
        }

        #endregion Private
    }
}
