// Stand-in for the host framework's instrument start-up choices.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// When the host starts an instrument.
    /// </summary>
    public enum StartupBehavior
    {
        /// <summary>
        /// When its panel becomes active.
        /// </summary>
        WhenActive,
    }
}
