/*
 * Exposes a Stopped, Waiting or Running state for the view to bind to, kept current from an
 * instrument view model's notifications. The constructor registers as state, execute-status and
 * finalize observer and computes the initial state. OnStart, OnStop, OnWaiting and
 * OnCompleteOrCancel recompute the state from the instrument's flags; the other callbacks do
 * nothing. OnShutdown removes the execute-status registration, and FinalizeViewModel removes the
 * state and execute-status registrations.
 */
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RunningStateViewModel : BaseViewModel, IInstrumentStateObserver, IExecuteStatusObserver, IFinalizeViewModelObserver
    {
        private readonly IInstrumentViewModelInternal _instrumentViewModel;
        private RunningState _runningState;

        public RunningStateViewModel(IInstrumentViewModelInternal instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
            _instrumentViewModel.AddStateObserver(this);
            _instrumentViewModel.AddExecuteStatusObserver(this);
            _instrumentViewModel.AddFinalizeObserver(this);

            // Computed immediately so the bound view shows the instrument's current state instead
            // of the enum's default value.
            UpdateRunningState();
        }

        /// <summary>
        /// Gets/Sets the running state
        /// </summary>
        public RunningState RunningState
        {
            get { return _runningState; }
            set
            {
                // Change notification fires only on a real change, so repeated updates with the
                // same state raise no event.
                if (_runningState != value)
                {
                    _runningState = value;
                    NotifyPropertyChanged(nameof(RunningState));
                }
            }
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

        public void OnClose(IInstrument instrument)
        {
        }

        public void OnStart(IInstrument instrument)
        {
            UpdateRunningState();
        }

        public void OnStop(IInstrument instrument, bool goalStateIsStarted, bool previousStateIsStarted)
        {
            UpdateRunningState();
        }

        public void OnQueryConfiguration(IInstrument instrument)
        {
        }

        public void OnUpdateConfiguration(IInstrument instrument)
        {
        }

        public void OnChangeMonitorMode(IInstrument instrument, NationalInstruments.InstrumentFramework.Converters.MonitorMode newMonitorMode)
        {
        }

        public void OnError(IInstrument instrument)
        {
        }

        public void OnShutdown(IInstrument instrument)
        {
            // Only the execute-status registration is removed here; the state observer stays
            // registered until FinalizeViewModel.
            _instrumentViewModel.RemoveExecuteStatusObserver(this);
        }

        public void OnWaiting()
        {
            UpdateRunningState();
        }

        public void OnCompleteOrCancel()
        {
            UpdateRunningState();
        }

        public void FinalizeViewModel()
        {
            _instrumentViewModel.RemoveStateObserver(this);
            _instrumentViewModel.RemoveExecuteStatusObserver(this);
        }

        private void UpdateRunningState()
        {
            var instrument = _instrumentViewModel.Instrument;
            // Stopped takes precedence over waiting. Stopped and waiting gives Stopped; not
            // stopped but waiting gives Waiting; neither gives Running.
            RunningState = instrument.IsStopped
                ? RunningState.Stopped
                : instrument.IsWaitingOnExecute 
                    ? RunningState.Waiting 
                    : RunningState.Running;
        }
    }
}
