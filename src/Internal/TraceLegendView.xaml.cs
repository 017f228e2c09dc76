/*
 * Code-behind of the trace legend view: it loads the XAML-defined components, then binds them to
 * the result view model passed in as the data context.
 */
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class TraceLegendView
    {
        public TraceLegendView(IResultViewModel traceContainerViewModel)
        {
            InitializeComponent();
            DataContext = traceContainerViewModel;
        }
    }
}
