// Stand-in for the host framework's debug status of an instrument.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Whether a debug controller works with the monitored session.
    /// </summary>
    public enum DebugStatus
    {
        /// <summary>
        /// No debug controller is active.
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Monitoring waits for a session to appear.
        /// </summary>
        WaitingForSessions = 1,

        /// <summary>
        /// The instrument has taken control of the debugged session.
        /// </summary>
        ControllerAttached = 2,
    }
}
