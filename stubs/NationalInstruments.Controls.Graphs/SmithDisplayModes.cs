// Stand-in for the host Smith chart's display modes.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// What a Smith chart shows its data as.
    /// </summary>
    public enum SmithDisplayModes
    {
        /// <summary>
        /// The data is shown as impedance (resistance R and reactance jX).
        /// </summary>
        Impedance,

        /// <summary>
        /// The data is shown as admittance (conductance G and susceptance jB).
        /// </summary>
        Admittance
    }
}
