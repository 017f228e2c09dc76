// Stand-in for the host Smith chart control.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A chart that shows complex reflection data on a Smith chart grid.
    /// </summary>
    public class SmithChart : Control
    {
        /// <summary>
        /// Identifies the <see cref="DataSource"/> property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register(nameof(DataSource), typeof(object), typeof(SmithChart));

        /// <summary>
        /// Gets or sets the data the graph plots.
        /// </summary>
        public object DataSource
        {
            get => this.GetValue(DataSourceProperty);
            set => this.SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// Gets the plots shown in the chart.
        /// </summary>
        public ObservableCollection<object> Plots { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Gets or sets the axis of the real part.
        /// </summary>
        public SmithRealAxis RealAxis { get; set; }

        /// <summary>
        /// Gets or sets the axis of the imaginary part.
        /// </summary>
        public SmithImaginaryAxis ImaginaryAxis { get; set; }
    }
}
