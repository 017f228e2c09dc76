/*
 * Code-behind for the primary results view: it loads the XAML layout and sets the given view model
 * as its data context for binding.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for PrimaryResultsView.xaml
    /// </summary>
    internal partial class PrimaryResultsView : UserControl
    {
        public PrimaryResultsView(PrimaryResultsViewModel primaryResultsViewModel)
        {
            InitializeComponent();
            DataContext = primaryResultsViewModel;
        }
    }
}
