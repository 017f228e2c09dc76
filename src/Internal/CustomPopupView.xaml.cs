/*
 * Code-behind for the popup control: it loads its XAML, then makes the supplied popup view model
 * the DataContext its bindings read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NationalInstruments.Controls.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class CustomPopupView : UserControl
    {
        public CustomPopupView(CustomPopupViewModel customPopupViewModel)
        {
            InitializeComponent();
            DataContext = customPopupViewModel;
        }
    }

}
