// Stand-in for the host graph's area renderer.
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Fills the area under a plot's data.
    /// </summary>
    public class AreaPlotRenderer : PlotRenderer
    {
        /// <summary>
        /// Identifies the <see cref="Fill"/> property.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register(nameof(Fill), typeof(Brush), typeof(AreaPlotRenderer));

        /// <summary>
        /// Gets or sets the brush of the area.
        /// </summary>
        public Brush Fill
        {
            get => (Brush)this.GetValue(FillProperty);
            set => this.SetValue(FillProperty, value);
        }
    }
}
