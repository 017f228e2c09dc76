/*
 * Code-behind that builds the graph panel's XAML and binds it to the view model it is given.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for GraphPanelView.xaml
    /// </summary>
    internal partial class GraphPanelView
    {
        public GraphPanelView(GraphPanelViewModel graphPanelViewModel)
        {
            InitializeComponent();

            // The DataContext is set after InitializeComponent, so the created elements bind to
            // the view model.
            DataContext = graphPanelViewModel;
        }
    }
}
