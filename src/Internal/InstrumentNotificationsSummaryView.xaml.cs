using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for the Instrument Notifications Summary view.
    /// </summary>
    internal partial class InstrumentNotificationsSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentNotificationsSummaryView"/> class.
        /// </summary>
        /// <param name="viewModel">ViewModel for the view.</param>
        internal InstrumentNotificationsSummaryView(InstrumentNotificationsSummaryViewModel viewModel)
        {
            // The XAML must be loaded before the DataContext is set so that the bindings it
            // declares pick up the view model.
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
