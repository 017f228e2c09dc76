// Stand-in for the host polar graph control.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A graph that shows data in polar coordinates.
    /// </summary>
    public class PolarGraph : Control
    {
        /// <summary>
        /// Identifies the <see cref="DataSource"/> property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register(nameof(DataSource), typeof(object), typeof(PolarGraph));

        /// <summary>
        /// Gets or sets the data the graph plots.
        /// </summary>
        public object DataSource
        {
            get => this.GetValue(DataSourceProperty);
            set => this.SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// Gets the plots shown in the graph.
        /// </summary>
        public ObservableCollection<object> Plots { get; } = new ObservableCollection<object>();
    }
}
