using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for MarkerResultView.xaml.
    /// </summary>
    internal partial class MarkerResultView : UserControl
    {
        /// <summary>
        /// Shows the index and the X and Y location of the active marker.
        /// </summary>
        /// <param name="markerResultViewModel">The marker result view model.</param>
        public MarkerResultView(MarkerResultViewModel markerResultViewModel)
        {
            InitializeComponent();
            DataContext = markerResultViewModel;
        }
    }
}
