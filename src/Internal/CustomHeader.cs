/*
 * Code-behind for a WPF header control that loads its XAML content, then uses the RFmx header view
 * model it receives as the data context for bindings.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for CustomHeader.xaml
    /// </summary>
    internal partial class CustomHeader : UserControl
    {
        internal CustomHeader(CustomHeaderViewModelForRFmx viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
        }
    }
}
