// Stand-in for the host framework's observer of an instrument's shutdown.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Observes the instrument's state; the stand-in has nothing to do on any of its notifications.
    /// </summary>
    public sealed class ShutdownObserver : IInstrumentStateObserver
    {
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
        }
    }
}
