// Stand-in for the host Smith chart's imaginary axis.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The axis of the imaginary part of a Smith chart.
    /// </summary>
    public class SmithImaginaryAxis : FrameworkElement
    {
    }
}
