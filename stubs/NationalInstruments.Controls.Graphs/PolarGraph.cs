// Stand-in for the host polar graph control.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A graph that shows data in polar coordinates.
    /// </summary>
    public class PolarGraph : Control
    {
        /// <summary>
        /// Gets the plots shown in the graph.
        /// </summary>
        public ObservableCollection<object> Plots { get; } = new ObservableCollection<object>();
    }
}
