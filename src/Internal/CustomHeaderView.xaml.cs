/*
 * Code-behind that loads the header control's XAML and binds it to the given header view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class CustomHeaderView : UserControl
    {
        public CustomHeaderView(BaseInstrumentHeaderViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
