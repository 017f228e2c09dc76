// Stand-in for the host graph's base of plot renderers.
using System.Windows;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Base of the objects that decide how a plot's data is drawn.
    /// </summary>
    public abstract class PlotRenderer : DependencyObject
    {
    }
}
