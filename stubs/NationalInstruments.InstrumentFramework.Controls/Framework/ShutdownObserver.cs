// Stand-in for the host framework's observer that records an instrument's shutdown.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Records whether the instrument it observes has shut down.
    /// </summary>
    public sealed class ShutdownObserver : IInstrumentStateObserver
    {
        /// <summary>
        /// Gets a value indicating whether the instrument has shut down.
        /// </summary>
        public bool IsShutdown { get; private set; }

        /// <inheritdoc />
        public void OnStateTransitionStarted(IInstrument instrument, InstrumentState state)
        {
        }

        /// <inheritdoc />
        public void OnStateTransitionComplete(IInstrument instrument, InstrumentState state)
        {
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
        }

        /// <inheritdoc />
        public void OnShutdown(IInstrument instrument)
        {
            this.IsShutdown = true;
        }
    }
}
