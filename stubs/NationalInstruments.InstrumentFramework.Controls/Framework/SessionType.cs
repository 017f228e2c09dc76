// Stand-in for the host framework's driver session kinds.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Kind of driver session an instrument prefers.
    /// </summary>
    public enum SessionType
    {
        /// <summary>
        /// A session owned by this instrument.
        /// </summary>
        Exclusive,
    }
}
