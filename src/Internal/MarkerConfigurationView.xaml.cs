using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for MarkerConfigurationView.xaml.
    /// </summary>
    internal partial class MarkerConfigurationView : UserControl
    {
        /// <summary>
        /// Shows the marker type, the peak search buttons and the further marker settings of the
        /// view model.
        /// </summary>
        /// <param name="markerConfigurationViewModel">The marker configuration view model.</param>
        public MarkerConfigurationView(MarkerConfigurationViewModel markerConfigurationViewModel)
        {
            InitializeComponent();
            DataContext = markerConfigurationViewModel;
        }
    }
}
