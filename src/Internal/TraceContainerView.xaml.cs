/*
 * Code-behind for a WPF control that shows one trace container; its constructor loads the XAML
 * layout first and then binds it to the given view model through DataContext.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for TraceContainerView.xaml
    /// </summary>
    internal partial class TraceContainerView : UserControl
    {
        private static readonly RFSigAnResources _rFSigAnResourceDictionary = RFSigAnResources.GetReference();

        public TraceContainerView(TraceContainerViewModel traceContainerViewModel)
        {
            InitializeComponent();
            DataContext = traceContainerViewModel;
        }
    }
}
