using System.Windows;
using NationalInstruments.Core;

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
            Owner = Application.Current.MainWindow;
            WeakEventManager<SelfCalibrationRangePopupViewModel, System.EventArgs>.AddHandler(
                selfCalibrationRangePopupViewModel, "RequestClose", (sender, args) => Close());
        }
    }
}
