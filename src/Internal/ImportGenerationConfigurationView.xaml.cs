/*
 * Code-behind for the import generation configuration panel; the settings panel supplies its view
 * model through Initialize.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ImportGenerationConfigurationView.xaml
    /// </summary> 
    internal partial class ImportGenerationConfigurationView : UserControl, ISettingsPanelCustomView<ImportGenerationConfigurationViewModel>
    {
        public ImportGenerationConfigurationView()
        {
            InitializeComponent();
        }

        public void Initialize(ImportGenerationConfigurationViewModel importGenerationConfigurationViewModel)
        {
             // Until Initialize is called, the view's bindings have no source.
             DataContext = importGenerationConfigurationViewModel;
        }
    }
}
