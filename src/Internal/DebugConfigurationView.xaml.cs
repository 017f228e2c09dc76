using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class DebugConfigurationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugConfigurationView"/> class.
        /// </summary>
        /// <param name="debugConfigurationViewModel">The debug configuration ViewModel.</param>
        public DebugConfigurationView(DebugConfigurationViewModel debugConfigurationViewModel)
        {
            InitializeComponent();
            // The view model is set after InitializeComponent, so bindings resolve against the
            // passed instance.
            DataContext = debugConfigurationViewModel;
        }
    }
}
