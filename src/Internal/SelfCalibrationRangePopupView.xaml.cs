using System.Linq;
using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document.Design;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for SelfCalibrationRangePopupView.xaml
    /// </summary>
    internal partial class SelfCalibrationRangePopupView : BaseWindow
    {
        public SelfCalibrationRangePopupView(SelfCalibrationRangePopupViewModel selfCalibrationRangePopupViewModel)
        {
            InitializeComponent();

            DataContext = selfCalibrationRangePopupViewModel;
            // The range and the steps to omit share one grid, so their labels and controls line up.
            SettingsContentControl.Content = InstrumentPanelsViewContentConverter.CreateTierTwoControlContent(
                selfCalibrationRangePopupViewModel.SelfCalRangeViewModelAttributes.Concat(selfCalibrationRangePopupViewModel.StepsToOmitViewModelAttributes), GridLength.Auto);
            Owner = Application.Current.MainWindow;
            WeakEventManager<SelfCalibrationRangePopupViewModel, System.EventArgs>.AddHandler(
                selfCalibrationRangePopupViewModel, "RequestClose", (sender, args) => Close());
        }
    }
}
