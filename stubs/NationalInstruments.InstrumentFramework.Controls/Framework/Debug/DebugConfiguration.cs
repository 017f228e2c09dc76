// Stand-in for the host framework's debug configuration kept by an instrument memento.
namespace NationalInstruments.InstrumentFramework.Debug
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Holds the debug state of an instrument.
    /// </summary>
    public class DebugConfiguration
    {
        /// <summary>
        /// Gets the current debug state.
        /// </summary>
        public InstrumentDebugState InstrumentDebugState { get; private set; }

        /// <summary>
        /// Derives the debug state from a monitor mode and a debug status.
        /// </summary>
        public void UpdateInstrumentDebugState(MonitorMode monitorMode, DebugStatus debugStatus)
        {
            if (monitorMode.IsWaitingForSessions(debugStatus))
            {
                this.InstrumentDebugState = InstrumentDebugState.WaitForSessions;
            }
            else if (monitorMode.IsMonitorMode(debugStatus))
            {
                this.InstrumentDebugState = InstrumentDebugState.MonitorMode;
            }
            else if (monitorMode.IsControlMode(debugStatus))
            {
                this.InstrumentDebugState = InstrumentDebugState.ControlMode;
            }
            else
            {
                this.InstrumentDebugState = InstrumentDebugState.NoProcess;
            }
        }
    }
}
