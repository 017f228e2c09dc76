// Stand-in for the host graph's base of all plots.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Base of the plots of a graph; a plot is shown while it is visible.
    /// </summary>
    public abstract class PlotBase : FrameworkElement
    {
    }
}
