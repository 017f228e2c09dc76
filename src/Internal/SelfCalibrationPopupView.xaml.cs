using System.Windows;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for SelfCalibrationPopupView.xaml
    /// </summary>
    internal partial class SelfCalibrationPopupView : BaseWindow
    {
        /// <summary>
        /// The window closes itself when the view model raises RequestClose. The weak subscription
        /// means the view model does not keep the closed window alive.
        /// </summary>
        public SelfCalibrationPopupView(SelfCalibrationPopupViewModel selfCalibrationPopupViewModel)
        {
            InitializeComponent();

            this.DataContext = selfCalibrationPopupViewModel;
            // Owned by the application's main window so the popup stays above it and is tied to
            // its lifetime.
            Owner = Application.Current.MainWindow;
            WeakEventManager<SelfCalibrationPopupViewModel, System.EventArgs>.AddHandler(
                selfCalibrationPopupViewModel, "RequestClose", (sender, args) => Close());
        }
    }
}
