// Stand-in for the host graph's group of renderers.
using System.Collections.Generic;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Draws a plot with several renderers, one over the other.
    /// </summary>
    public class PlotRendererGroup : PlotRenderer
    {
        /// <summary>
        /// Creates a group of the renderers, drawn in order.
        /// </summary>
        public PlotRendererGroup(PlotRenderer[] renderers)
        {
            this.Renderers = renderers;
        }

        /// <summary>
        /// Gets the renderers of the group.
        /// </summary>
        public IReadOnlyList<PlotRenderer> Renderers { get; }
    }
}
