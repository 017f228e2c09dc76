using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document.Design;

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
            // The steps to omit come as an empty list when the device cannot omit steps.
            this.StepsToOmitContentControl.Content = InstrumentPanelsViewContentConverter.CreateTierTwoControlContent(selfCalibrationPopupViewModel.StepsToOmitViewModelAttributes, GridLength.Auto);
            // Owned by the application's main window so the popup stays above it and is tied to
            // its lifetime.
            Owner = Application.Current.MainWindow;
            WeakEventManager<SelfCalibrationPopupViewModel, System.EventArgs>.AddHandler(
                selfCalibrationPopupViewModel, "RequestClose", (sender, args) => Close());
        }
    }
}
