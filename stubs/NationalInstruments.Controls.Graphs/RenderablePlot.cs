// Stand-in for the host graph's plot drawn by a renderer.
using System.Windows;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A plot drawn by a plot renderer, stacked by its Z index.
    /// </summary>
    public abstract class RenderablePlot : PlotBase
    {
        /// <summary>
        /// Identifies the <see cref="Renderer"/> property.
        /// </summary>
        public static readonly DependencyProperty RendererProperty =
            DependencyProperty.Register(nameof(Renderer), typeof(PlotRenderer), typeof(RenderablePlot));

        /// <summary>
        /// Identifies the <see cref="ZIndex"/> property.
        /// </summary>
        public static readonly DependencyProperty ZIndexProperty =
            DependencyProperty.Register(nameof(ZIndex), typeof(int), typeof(RenderablePlot), new PropertyMetadata(0));

        /// <summary>
        /// Gets or sets the renderer that draws the plot.
        /// </summary>
        public PlotRenderer Renderer
        {
            get => (PlotRenderer)this.GetValue(RendererProperty);
            set => this.SetValue(RendererProperty, value);
        }

        /// <summary>
        /// Gets or sets the stacking order; higher values are drawn on top.
        /// </summary>
        public int ZIndex
        {
            get => (int)this.GetValue(ZIndexProperty);
            set => this.SetValue(ZIndexProperty, value);
        }
    }
}
