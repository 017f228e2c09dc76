// Stand-in for the host graph's bar renderer.
using System.Windows.Media;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Draws a bar for each data point of a plot.
    /// </summary>
    public class BarPlotRenderer : PlotRenderer
    {
        /// <summary>
        /// Gets or sets the brush of the bars.
        /// </summary>
        public Brush Fill { get; set; }

        /// <summary>
        /// Gets or sets the width of a bar, in data units, where the data gives none.
        /// </summary>
        public double DefaultInterval { get; set; }
    }
}
