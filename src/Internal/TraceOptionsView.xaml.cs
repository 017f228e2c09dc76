/*
 * Code-behind of the trace options view: it loads its XAML components and uses the given trace
 * container view model as their data context for bindings.
 */
using System.Windows;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class TraceOptionsView
    {
        public TraceOptionsView(TraceContainerViewModel traceContainerViewModel)
        {
            InitializeComponent();
            DataContext = traceContainerViewModel;
        }
    }
}
