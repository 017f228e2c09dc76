/*
 * Exposes run/stop, single-acquisition and preset commands and a run/stop button label, each
 * delegating to the instrument view model given to the constructor. The constructor registers the
 * object as a state observer. Monitor-mode changes, starts and final stops then raise a change
 * notification for the label, and the other observer callbacks do nothing. Run/stop and single
 * acquisition are enabled only while instrument controls are enabled, the run mode attribute is
 * read-write, acquisition is allowed and no device is offline. Preset needs only the first two of
 * these.
 */
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.Converters;
using RelayCommand = NationalInstruments.RelayCommand;
using Resources = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class AcquisitionControlsViewModel : BaseViewModel, IInstrumentStateObserver
    {
        private readonly IInstrumentViewModelInternal _instrumentViewModel;

        public AcquisitionControlsViewModel(IInstrumentViewModelInternal instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
            _instrumentViewModel.AddStateObserver(this);
            // The enable checks use the constructor parameter rather than the field, but both
            // refer to the same object, so either gives the same answer.
            RunStopCommand = new RelayCommand(RunStopCommandHandler, o => instrumentViewModel.InstrumentControlsEnabled && RunModeAttributeEnabled && CanAcquire && !IsAnyDeviceOffline);
            SingleAcquisitionCommand = new RelayCommand(SingleAcquisitionCommandHandler, o => instrumentViewModel.InstrumentControlsEnabled && RunModeAttributeEnabled && CanAcquire && !IsAnyDeviceOffline);
            PresetCommand = new RelayCommand(PresetCommandHandler, o => instrumentViewModel.InstrumentControlsEnabled && RunModeAttributeEnabled);
        }

        public ICommand RunStopCommand { get; private set; }

        public string RunStopLabel
        {
            get
            {
                // With any device offline the label reads Run even if the instrument could be
                // stopped, so it matches the command being disabled in that state.
                return (_instrumentViewModel.CanStartInstrument || IsAnyDeviceOffline)
                    ? Resources.Strings.RunLabelForRunStopButton
                    : Resources.Strings.StopLabelForRunStopButton;
            }
        }

        public ICommand SingleAcquisitionCommand { get; private set; }

        public ICommand PresetCommand { get; private set; }

        private bool CanAcquire
        {
            // Any null link in the chain, or a null or false value, gives false, so a missing
            // memento disables acquisition.
            get { return _instrumentViewModel?.InstrumentMemento?.CanAcquire?.CurrentValue == true; }
        }

        private bool RunModeAttributeEnabled
        {
            // A null run mode compares unequal to ReadWrite, so it counts as not enabled.
            get { return _instrumentViewModel?.InstrumentMemento?.RunMode?.Access == AttributeAccess.ReadWrite; }
        }

        private bool IsAnyDeviceOffline
        {
            get { return _instrumentViewModel?.Instrument?.IsAnyDeviceOffline == true; }
        }

        public void OnChangeMonitorMode(IInstrument instrument, MonitorMode newMonitorMode)
        {
            NotifyPropertyChanged("RunStopLabel");
        }

        public void OnClose(IInstrument instrument)
        {
        }

        public void OnError(IInstrument instrument)
        {
        }

        public void OnStateTransitionStarted(IInstrument instrument, InstrumentState state)
        {
        }

        public void OnStateTransitionComplete(IInstrument instrument, InstrumentState state)
        {
        }

        public void OnInitialize(IInstrument instrument)
        {
        }

        public void OnQueryConfiguration(IInstrument instrument)
        {
        }

        public void OnShutdown(IInstrument instrument)
        {
        }

        public void OnStart(IInstrument instrument)
        {
            NotifyPropertyChanged("RunStopLabel");
        }

        public void OnStop(IInstrument instrument, bool goalStateIsStarted, bool previousStateIsStarted)
        {
            // When the goal state is started, the stop is part of a restart and the label is left
            // alone. Only a stop that ends in the stopped state refreshes it.
            if (!goalStateIsStarted)
            {
                NotifyPropertyChanged("RunStopLabel");
            }
        }

        public void OnUpdateConfiguration(IInstrument instrument)
        {
        }

        private void PresetCommandHandler(object obj)
        {
            _instrumentViewModel.Preset();
        }

        private void RunStopCommandHandler(object obj)
        {
            // The same button toggles: if the instrument can start, the run mode is set to
            // Running; otherwise the instrument is stopped directly, bypassing the run mode
            // change.
            if (_instrumentViewModel.CanStartInstrument)
            {
                _instrumentViewModel.ChangeRunMode(RunMode.Running);
            }
            else
            {
                _instrumentViewModel.Instrument.StopInstrument();
            }
        }

        private void SingleAcquisitionCommandHandler(object obj)
        {
            _instrumentViewModel.ChangeRunMode(RunMode.WaitingOnSingle);
        }
    }
}
