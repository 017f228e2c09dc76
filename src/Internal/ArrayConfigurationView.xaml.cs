/*
 * Code-behind that loads the array configuration XAML, binds it to the given view model and also
 * keeps that view model in a field.
 */
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ArrayConfigurationView.xaml
    /// </summary>
    internal partial class ArrayConfigurationView : UserControl
    {
        private readonly IArrayConfigurationViewModel _viewModel;

        public ArrayConfigurationView(IArrayConfigurationViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            _viewModel = viewModel;
        }
    }
}
