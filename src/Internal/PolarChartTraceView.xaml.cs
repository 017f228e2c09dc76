/*
 * Code-behind for the polar chart trace view: it loads the XAML layout and sets the given view
 * model as its data context for binding.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for PolarChartTraceView.xaml
    /// </summary>
    internal partial class PolarChartTraceView : UserControl
    {
        public PolarChartTraceView(PolarChartTraceViewModel polarChartTraceViewModel)
        {
            InitializeComponent();
            DataContext = polarChartTraceViewModel;
        }
    }
}
