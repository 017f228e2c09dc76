// Stand-in for the host graph's axis of 64-bit integer values.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph axis of 64-bit integer values.
    /// </summary>
    public class AxisInt64 : FrameworkElement, ICartesianAxis
    {
    }
}
