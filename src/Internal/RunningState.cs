namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents the current state the run-mode flag.
    /// </summary>
    internal enum RunningState
    {
        /// <summary>
        /// Instrument is measuring continuously.
        /// </summary>
        Running = 0,

        /// <summary>
        /// Instrument is idle, waiting for the next execute method call.
        /// </summary>
        Waiting = 1,

        /// <summary>
        /// The instrument is not running.
        /// </summary>
        Stopped = 2,
    }
}
