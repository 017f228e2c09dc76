// Stand-in for the host graph's line renderer.
using System.Windows.Media;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Draws a plot as a line through its data points.
    /// </summary>
    public class LinePlotRenderer : PlotRenderer
    {
        /// <summary>
        /// Gets or sets the brush of the line.
        /// </summary>
        public Brush Stroke { get; set; }

        /// <summary>
        /// Gets or sets the thickness of the line.
        /// </summary>
        public double StrokeThickness { get; set; } = 1;

        /// <summary>
        /// Gets or sets how the line steps between points.
        /// </summary>
        public LineStep LineStep { get; set; }
    }
}
