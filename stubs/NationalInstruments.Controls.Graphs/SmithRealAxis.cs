// Stand-in for the host Smith chart's real axis.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The axis of the real part of a Smith chart.
    /// </summary>
    public class SmithRealAxis : FrameworkElement
    {
    }
}
