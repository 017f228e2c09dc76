// Stand-in for the host framework's monitor mode queries.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Combines a monitor mode with a debug status. The class sits in the framework's root namespace, so every plug-in
    /// namespace below it sees the methods without an import.
    /// </summary>
    public static class MonitorModeExtensions
    {
        /// <summary>
        /// True when monitoring is off.
        /// </summary>
        public static bool IsStandaloneMode(this MonitorMode monitorMode, DebugStatus debugStatus)
        {
            return monitorMode == MonitorMode.Disabled;
        }

        /// <summary>
        /// True when monitoring is on and waits for a session.
        /// </summary>
        public static bool IsWaitingForSessions(this MonitorMode monitorMode, DebugStatus debugStatus)
        {
            return monitorMode != MonitorMode.Disabled && debugStatus == DebugStatus.WaitingForSessions;
        }

        /// <summary>
        /// True when monitoring is on and no debug controller is active.
        /// </summary>
        public static bool IsMonitorMode(this MonitorMode monitorMode, DebugStatus debugStatus)
        {
            return monitorMode != MonitorMode.Disabled && debugStatus == DebugStatus.Inactive;
        }

        /// <summary>
        /// True when monitoring is on and the instrument controls the debugged session.
        /// </summary>
        public static bool IsControlMode(this MonitorMode monitorMode, DebugStatus debugStatus)
        {
            return monitorMode != MonitorMode.Disabled && debugStatus == DebugStatus.ControllerAttached;
        }
    }
}
