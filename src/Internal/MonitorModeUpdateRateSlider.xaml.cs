/*
 * Code-behind for the update-rate slider: it loads its XAML layout, then binds to the view model
 * passed in.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class MonitorModeUpdateRateSlider : UserControl
    {
        public MonitorModeUpdateRateSlider(MonitorModeUpdateRateSliderViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
