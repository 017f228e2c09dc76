// Stand-in for the host framework's panel expansion choices.
namespace NationalInstruments.InstrumentFramework.RF.Plugins
{
    /// <summary>
    /// How an instrument panel may be expanded.
    /// </summary>
    public enum ExpansionSupportType
    {
        /// <summary>
        /// The host's default expansion.
        /// </summary>
        DefaultExpansionSupport,
    }
}
