/*
 * Shows the results container header; the view model given to the constructor becomes the
 * DataContext that every binding in the markup resolves against.
 */
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls.Shell;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ResultsContainerHeaderView.xaml
    /// </summary>
    internal partial class ResultsContainerHeaderView : UserControl
    {
        public ResultsContainerHeaderView(IResultsContainerHeaderViewModel resultsContainerHeaderViewModel)
        {
            InitializeComponent();
            DataContext = resultsContainerHeaderViewModel;
        }
    }
}
