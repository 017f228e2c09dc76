// Stand-in for the host framework's instrument states.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// States an instrument goes through.
    /// </summary>
    public enum InstrumentState
    {
        /// <summary>
        /// Created, not yet initialized.
        /// </summary>
        Created,

        /// <summary>
        /// Initialized and stopped.
        /// </summary>
        Stopped,

        /// <summary>
        /// Acquiring.
        /// </summary>
        Started,

        /// <summary>
        /// Closed.
        /// </summary>
        Closed,
    }
}
