// Stand-in for the host framework's view model of a graph plot.
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// The view model of one plot of a trace graph.
    /// </summary>
    public interface IPlotViewModel
    {
        /// <summary>
        /// Gets the renderer that draws the plot.
        /// </summary>
        PlotRenderer PlotRenderer { get; }
    }
}
