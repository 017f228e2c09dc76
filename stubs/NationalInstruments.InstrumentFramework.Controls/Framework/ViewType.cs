// Stand-in for the host framework's instrument view types.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Views an instrument panel supports.
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// One view for the whole instrument.
        /// </summary>
        Single,
    }
}
