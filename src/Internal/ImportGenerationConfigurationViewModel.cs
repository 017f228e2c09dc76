/*
 * View model for the panel that imports a generation configuration from a file. Its command runs
 * the import as an update action through the instrument. The command can run only when instrument
 * controls are enabled, an instrument exists and its server is not remote. Whether the panel
 * applies at all is read from the active mode.
 */
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View Model for the Import generation configuration panel
    /// </summary>
    internal sealed class ImportGenerationConfigurationViewModel : BaseViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        
        public ImportGenerationConfigurationViewModel(IInstrumentViewModel instrumentViewModel)
        {            
            _instrumentViewModel = instrumentViewModel;

            ImportGenerationConfigurationCommand = new RelayCommand(_ =>
            {
                ImportGenerationConfigurationCommandHandler();
            }, 
            o =>
            _instrumentViewModel.InstrumentControlsEnabled && _instrumentViewModel.Instrument != null && _instrumentViewModel.Instrument.Memento.Server.CurrentValue.IsRemote == false);
        }

        public ICommand ImportGenerationConfigurationCommand { get; }

        /// <summary>
        /// Set this based on the mode, only certain modes support it.
        /// </summary>
        public bool IsImportGenerationConfigurationSupported
        {
            get
            {
                    // The cast throws InvalidCastException if the instrument view model does not
                    // implement IInstrumentViewModelInternal.
                    return ((IInstrumentViewModelInternal)_instrumentViewModel).InstrumentMemento.ActiveMode.IsImportGenerationConfigurationFileSupported;
            }
        }

        private void ImportGenerationConfigurationCommandHandler()
        {
            // The import is wrapped as an update action that can run without finalize, and then
            // handed to the instrument to run as a hardware update.
            var importGeneratorConfigurationAction =new UpdateAction(() => {
                ((IInstrumentViewModelInternal)_instrumentViewModel).Instrument.ImportGenerationConfigurationFromFile();
            }, UpdateBehavior.CanUpdateWithoutFinalize);

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(importGeneratorConfigurationAction);
        }
    }    
}
