// Stand-in for the host framework's notifier that drives a view model's progress animation.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Starts the animation when the instrument begins a state transition and stops it when the transition completes.
    /// </summary>
    public sealed class ProgressAnimationNotifier : IInstrumentStateObserver
    {
        private readonly Action _onStartAnimation;
        private readonly Action _onStopAnimation;

        /// <summary>
        /// Initializes a new instance and registers it with the view model.
        /// </summary>
        public ProgressAnimationNotifier(IInstrumentViewModel instrumentViewModel, Action onStartAnimation, Action onStopAnimation)
        {
            this._onStartAnimation = onStartAnimation;
            this._onStopAnimation = onStopAnimation;
            instrumentViewModel.AddStateObserver(this);
        }

        /// <inheritdoc />
        public void OnStateTransitionStarted(IInstrument instrument, InstrumentState state)
        {
            this._onStartAnimation();
        }

        /// <inheritdoc />
        public void OnStateTransitionComplete(IInstrument instrument, InstrumentState state)
        {
            this._onStopAnimation();
        }

        /// <inheritdoc />
        public void OnInitialize(IInstrument instrument)
        {
        }

        /// <inheritdoc />
        public void OnClose(IInstrument instrument)
        {
        }

        /// <inheritdoc />
        public void OnStart(IInstrument instrument)
        {
        }

        /// <inheritdoc />
        public void OnStop(IInstrument instrument, bool goalStateIsStarted, bool previousStateIsStarted)
        {
        }

        /// <inheritdoc />
        public void OnQueryConfiguration(IInstrument instrument)
        {
        }

        /// <inheritdoc />
        public void OnUpdateConfiguration(IInstrument instrument)
        {
        }

        /// <inheritdoc />
        public void OnChangeMonitorMode(IInstrument instrument, MonitorMode newMonitorMode)
        {
        }

        /// <inheritdoc />
        public void OnError(IInstrument instrument)
        {
            this._onStopAnimation();
        }

        /// <inheritdoc />
        public void OnShutdown(IInstrument instrument)
        {
        }
    }
}
