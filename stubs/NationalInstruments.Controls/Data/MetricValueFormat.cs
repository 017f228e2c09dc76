// Stand-in for the host controls' choice of plain or SI-prefixed number display.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// How numbers are scaled for display.
    /// </summary>
    public enum MetricValueFormat
    {
        /// <summary>
        /// Numbers are shown unscaled.
        /// </summary>
        None,

        /// <summary>
        /// Numbers are scaled to an SI prefix, such as 1.5k.
        /// </summary>
        EngineeringNotation,
    }
}
