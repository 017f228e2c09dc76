/*
 * Shows a result's index selectors; the result view model given to the constructor becomes the
 * DataContext that every binding in the markup resolves against.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ResultsIndexSelectorsView.xaml
    /// </summary>
    internal partial class ResultsIndexSelectorsView : UserControl
    {
        public ResultsIndexSelectorsView(IResultViewModel resultViewModel)
        {
            InitializeComponent();
            DataContext = resultViewModel;
        }
    }
}
