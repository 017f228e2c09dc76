// Stand-in for the host graph's point renderer.
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Draws a shape at each data point of a plot.
    /// </summary>
    public class PointPlotRenderer : PlotRenderer
    {
        /// <summary>
        /// Gets or sets the outline brush of the shapes.
        /// </summary>
        public Brush Stroke { get; set; }

        /// <summary>
        /// Gets or sets the fill brush of the shapes.
        /// </summary>
        public Brush Fill { get; set; }

        /// <summary>
        /// Gets or sets the shape drawn.
        /// </summary>
        public PointShape Shape { get; set; }

        /// <summary>
        /// Gets or sets the size of the shapes.
        /// </summary>
        public Size Size { get; set; }
    }
}
