/*
 * Code-behind for a WPF user control that loads its XAML and binds it to the acquisition controls
 * view model handed in by the caller.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for AcquisitionControlsView.xaml
    /// </summary>
    internal partial class AcquisitionControlsView : UserControl
    {
        public AcquisitionControlsView(AcquisitionControlsViewModel acquisitionControlsViewModel)
        {
            InitializeComponent();
            DataContext = acquisitionControlsViewModel;
        }
    }
}
