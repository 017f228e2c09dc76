// Stand-in for the host framework's reasons for resetting attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Why attributes are reset.
    /// </summary>
    public enum AttributeResetReason
    {
        /// <summary>The instrument is preset.</summary>
        Preset,

        /// <summary>A configuration is loaded.</summary>
        Load,

        /// <summary>A debug controller takes control.</summary>
        TransitionToDebugControl,
    }
}
