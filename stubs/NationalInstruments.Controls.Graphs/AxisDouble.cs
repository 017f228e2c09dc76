// Stand-in for the host graph's axis of double values.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph axis of double values.
    /// </summary>
    public class AxisDouble : FrameworkElement, ICartesianAxis
    {
        /// <summary>
        /// Gets the labeled major divisions of the axis.
        /// </summary>
        public RangeLabeledDivisions MajorDivisions { get; } = new RangeLabeledDivisions();
    }
}
