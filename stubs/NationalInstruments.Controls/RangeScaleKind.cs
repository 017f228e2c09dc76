// Stand-in for the host control library's kinds of axis scale.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// How values are spread along an axis.
    /// </summary>
    public enum RangeScaleKind
    {
        /// <summary>
        /// Equal steps of value take equal space.
        /// </summary>
        Linear,

        /// <summary>
        /// Equal factors of ten take equal space.
        /// </summary>
        LogarithmBase10
    }
}
