// Stand-in for the host framework's process dialog states.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// State of a dialog that shows a running process.
    /// </summary>
    public enum ProcessDialogState
    {
        /// <summary>
        /// The process runs.
        /// </summary>
        InProgress,

        /// <summary>
        /// The process ended.
        /// </summary>
        Complete,
    }
}
