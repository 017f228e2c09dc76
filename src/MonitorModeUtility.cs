using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// <see cref="MonitorModeUtility"/> contains the various utility functions related to the usage of an instrument instance in Monitor mode.
    /// </summary>
    public static class MonitorModeUtility
    {
        /// <summary>
        /// Checks run in a fixed order and the first match wins, so waiting for sessions outranks
        /// monitor mode, which outranks control mode; when none match the result is NotInDebug.
        /// </summary>
        public static InstrumentDebugState GetInstrumentDebugState(MonitorMode monitorMode, DebugStatus debugStatus)
        {
            if (monitorMode.IsWaitingForSessions(debugStatus))
            {
                return InstrumentDebugState.WaitingForSessions;
            }
            if (monitorMode.IsMonitorMode(debugStatus))
            {
                return InstrumentDebugState.MonitorModeEnabled;
            }
            if (monitorMode.IsControlMode(debugStatus))
            {
                return InstrumentDebugState.DebugControllerAttached;
            }

            return InstrumentDebugState.NotInDebug;
        }
    }
}
