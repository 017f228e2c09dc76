// Stand-in for the host framework's observer of an instrument's life cycle.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Told about the steps of an instrument's life cycle.
    /// </summary>
    public interface IInstrumentStateObserver
    {
        /// <summary>
        /// Called before the instrument moves to a state.
        /// </summary>
        void OnStateTransitionStarted(IInstrument instrument, InstrumentState state);

        /// <summary>
        /// Called after the instrument reached a state.
        /// </summary>
        void OnStateTransitionComplete(IInstrument instrument, InstrumentState state);

        /// <summary>
        /// Called after the instrument was initialized.
        /// </summary>
        void OnInitialize(IInstrument instrument);

        /// <summary>
        /// Called after the instrument was closed.
        /// </summary>
        void OnClose(IInstrument instrument);

        /// <summary>
        /// Called after the instrument started.
        /// </summary>
        void OnStart(IInstrument instrument);

        /// <summary>
        /// Called after the instrument stopped.
        /// </summary>
        void OnStop(IInstrument instrument, bool goalStateIsStarted, bool previousStateIsStarted);

        /// <summary>
        /// Called after the configuration was queried from the hardware.
        /// </summary>
        void OnQueryConfiguration(IInstrument instrument);

        /// <summary>
        /// Called after the configuration was applied to the hardware.
        /// </summary>
        void OnUpdateConfiguration(IInstrument instrument);

        /// <summary>
        /// Called after the monitor mode changed.
        /// </summary>
        void OnChangeMonitorMode(IInstrument instrument, MonitorMode newMonitorMode);

        /// <summary>
        /// Called after an operation of the instrument failed.
        /// </summary>
        void OnError(IInstrument instrument);

        /// <summary>
        /// Called when the instrument shuts down.
        /// </summary>
        void OnShutdown(IInstrument instrument);
    }
}
