// Stand-in for the host graph's range annotation.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// An annotation that marks a range of a graph; its content comes from its data context.
    /// </summary>
    public class RangeAnnotation : FrameworkElement
    {
    }
}
