// Stand-in for the host framework's combined monitor/debug state of an instrument.
namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>
    /// State that results from an instrument's monitor mode and debug status.
    /// </summary>
    /// <remarks>
    /// Each state has two names; both names of a pair have the same value.
    /// </remarks>
    public enum InstrumentDebugState
    {
        /// <summary>
        /// Not monitoring and not debugging.
        /// </summary>
        NoProcess = 0,

        /// <summary>
        /// Same as <see cref="NoProcess"/>.
        /// </summary>
        NotInDebug = NoProcess,

        /// <summary>
        /// Monitoring waits for a session.
        /// </summary>
        WaitForSessions = 1,

        /// <summary>
        /// Same as <see cref="WaitForSessions"/>.
        /// </summary>
        WaitingForSessions = WaitForSessions,

        /// <summary>
        /// Monitoring a session.
        /// </summary>
        MonitorMode = 2,

        /// <summary>
        /// Same as <see cref="MonitorMode"/>.
        /// </summary>
        MonitorModeEnabled = MonitorMode,

        /// <summary>
        /// Controlling a debugged session.
        /// </summary>
        ControlMode = 3,

        /// <summary>
        /// Same as <see cref="ControlMode"/>.
        /// </summary>
        DebugControllerAttached = ControlMode,
    }
}
