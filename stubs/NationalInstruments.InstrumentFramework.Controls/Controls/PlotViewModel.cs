// Stand-in for the host framework's view model of a graph plot.
using System.Windows;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A plot's renderer, visibility and stacking order, for a graph to bind to.
    /// </summary>
    public class PlotViewModel : IPlotViewModel
    {
        /// <summary>
        /// Creates the view model of a plot drawn by the renderer.
        /// </summary>
        public PlotViewModel(PlotRenderer plotRenderer, Visibility visibility)
        {
            this.PlotRenderer = plotRenderer;
            this.Visibility = visibility;
        }

        /// <summary>
        /// Gets the renderer that draws the plot.
        /// </summary>
        public PlotRenderer PlotRenderer { get; }

        /// <summary>
        /// Gets whether the plot is shown.
        /// </summary>
        public Visibility Visibility { get; }

        /// <summary>
        /// Gets the stacking order of the plot; higher values are drawn on top.
        /// </summary>
        public int ZIndex { get; init; }
    }
}
