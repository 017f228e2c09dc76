using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for MarkerTableContainerView.xaml.
    /// </summary>
    internal partial class MarkerTableContainerView : UserControl
    {
        /// <summary>
        /// Shows the marker table of the view model while markers are available.
        /// </summary>
        /// <param name="markerTableContainerViewModel">The marker table container view model.</param>
        public MarkerTableContainerView(MarkerTableContainerViewModel markerTableContainerViewModel)
        {
            InitializeComponent();
            DataContext = markerTableContainerViewModel;
        }
    }
}
