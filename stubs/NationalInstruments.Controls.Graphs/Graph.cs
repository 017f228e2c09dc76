// Stand-in for the host graph control.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph.
    /// </summary>
    public class Graph : Control
    {
        /// <summary>
        /// Identifies the <see cref="DataSource"/> property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register(nameof(DataSource), typeof(object), typeof(Graph));

        /// <summary>
        /// Gets or sets the data the graph plots.
        /// </summary>
        public object DataSource
        {
            get => this.GetValue(DataSourceProperty);
            set => this.SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="Axes"/> property.
        /// </summary>
        public static readonly DependencyProperty AxesProperty =
            DependencyProperty.Register(nameof(Axes), typeof(AxisCollection), typeof(Graph));

        /// <summary>
        /// Gets or sets the axes of the graph.
        /// </summary>
        public AxisCollection Axes
        {
            get => (AxisCollection)this.GetValue(AxesProperty);
            set => this.SetValue(AxesProperty, value);
        }

        /// <summary>
        /// Gets the plots, cursors and annotations shown in the graph.
        /// </summary>
        public ObservableCollection<object> Children { get; } = new ObservableCollection<object>();
    }
}
