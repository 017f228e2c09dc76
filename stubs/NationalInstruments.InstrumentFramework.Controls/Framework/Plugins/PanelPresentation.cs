// Stand-in for the host framework's panel presentation choices.
namespace NationalInstruments.InstrumentFramework.Plugins
{
    /// <summary>
    /// How the host presents an instrument panel.
    /// </summary>
    public enum PanelPresentation
    {
        /// <summary>
        /// A configurable panel the user interacts with.
        /// </summary>
        ConfigurableInteractive,
    }
}
