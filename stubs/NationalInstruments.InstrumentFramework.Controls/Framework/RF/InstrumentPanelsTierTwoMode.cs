// Stand-in for the host framework's tier-two panel modes.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// What a tier-two panel shows.
    /// </summary>
    public enum InstrumentPanelsTierTwoMode
    {
        /// <summary>
        /// Settings of the instrument mode.
        /// </summary>
        Mode,

        /// <summary>
        /// Settings of the view.
        /// </summary>
        View,
    }
}
