// Stand-in for the host graph control.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph.
    /// </summary>
    public class Graph : Control
    {
        /// <summary>
        /// Gets the plots, cursors and annotations shown in the graph.
        /// </summary>
        public ObservableCollection<object> Children { get; } = new ObservableCollection<object>();
    }
}
