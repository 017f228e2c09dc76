using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for TableResultsContainerView.xaml.
    /// </summary>
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal partial class TableResultsContainerView : UserControl
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableResultsContainerView"/> class.
        /// </summary>
        /// <param name="resultsContainerViewModel">The results container view model.</param>
        internal TableResultsContainerView(TableResultsContainerViewModel resultsContainerViewModel)
        {
            // DataContext is set before InitializeComponent so bindings resolve against the view
            // model from the start.
            DataContext = resultsContainerViewModel;
            InitializeComponent();
        }
    }
}
