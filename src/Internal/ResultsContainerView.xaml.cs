/*
 * Creates the results container view from its markup; the constructor sets no DataContext, so the
 * host must supply one.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ResultsContainerView.xaml
    /// </summary>
    internal partial class ResultsContainerView : UserControl
    {
        public ResultsContainerView()
        {
            InitializeComponent();
        }
    }
}
