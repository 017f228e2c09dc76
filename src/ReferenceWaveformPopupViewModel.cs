using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines the ViewModel for a popup window displaying reference waveform configuration.
    /// </summary>
    public class ReferenceWaveformPopupViewModel : BaseViewModel
    {
        private readonly IStringAttribute _fileNameAttribute;
        private readonly IBooleanAttribute _idleDurationPresentAttribute;
        private readonly IEnumAttribute<long> _signalTypeAttribute;
        private readonly IBooleanAttribute _downloadWaveformAttribute;

        private string _filePath;
        private bool _idleDurationPresent;
        private Dictionary<long, string> _signalTypeDictionary;
        private long _signalTypeValue;
        private readonly IInstrument _instrument;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceWaveformPopupViewModel"/> class.
        /// </summary>
        /// <param name="instrument">The instrument to which the view belongs.</param>
        /// <param name="fileNameAttribute">The ReferenceWaveformFileName attribute.</param>
        /// <param name="idleDurationPresentAttribute">The ReferenceWaveformIdleDurationPresent attribute.</param>
        /// <param name="signalTypeAttribute">The ReferenceWaveformSignalType attribute.</param>
        /// <param name="downloadWaveformAttribute">The ReferenceWaveformDownloadWaveform attribute.</param>
        public ReferenceWaveformPopupViewModel(
            IInstrument instrument,
            IStringAttribute fileNameAttribute,
            IBooleanAttribute idleDurationPresentAttribute,
            IEnumAttribute<long> signalTypeAttribute,
            IBooleanAttribute downloadWaveformAttribute)
        {
            _instrument = instrument;
            _fileNameAttribute = fileNameAttribute;
            _idleDurationPresentAttribute = idleDurationPresentAttribute;
            _signalTypeAttribute = signalTypeAttribute;
            _downloadWaveformAttribute = downloadWaveformAttribute;
            // The path starts with the attribute's current file name,
            // so the user need not pick or type one each time.
            _filePath = _fileNameAttribute.CurrentValue;
            _idleDurationPresent = _idleDurationPresentAttribute.CurrentValue;
            // The dictionary is filled once, from the enum values supported at construction; it
            // does not follow later changes to that list.
            SignalTypeDictionary = _signalTypeAttribute.SupportedEnumValueInformationPairs.ToDictionary(key => key.Key, value => value.Value.ToString());
            _signalTypeValue = _signalTypeAttribute.CurrentValue;

            // Browse and OK are enabled only while the download attribute is read-write, so no
            // load can start while it is locked.
            BrowseCommand =
                new RelayCommand(BrowseCommandHandler, o => downloadWaveformAttribute.Access == AttributeAccess.ReadWrite);
            OkCommand =
                new RelayCommand(OkCommandHandler, o => downloadWaveformAttribute.Access == AttributeAccess.ReadWrite);
            CancelCommand =
                new RelayCommand(CancelCommandHandler, o => true);
        }

        /// <summary>
        /// Gets the browse button command.
        /// </summary>
        public ICommand BrowseCommand { get; set; }

        /// <summary>
        /// Gets the OK button command.
        /// </summary>
        public ICommand OkCommand { get; private set; }

        /// <summary>
        /// Gets the cancel button command.
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets or sets the path of the file to load.
        /// </summary>
        public string FilePath
        {
            get => _filePath;
            set
            {
                if (_filePath != value)
                {
                    _filePath = value;
                    NotifyPropertyChanged(nameof(FilePath));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether idle duration is present.
        /// </summary>
        public bool IdleDurationPresent
        {
            get => _idleDurationPresent;
            set
            {
                if (_idleDurationPresent != value)
                {
                    _idleDurationPresent = value;
                    NotifyPropertyChanged(nameof(IdleDurationPresent));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Dictionary attribute for SignalType.
        /// </summary>
        public Dictionary<long, string> SignalTypeDictionary
        {
            get => _signalTypeDictionary;
            // The setter raises no change notification, so a dictionary replaced after binding
            // does not reach the combo box.
            set => _signalTypeDictionary = value;
        }

        /// <summary>
        /// Gets or sets the current selected signal type.
        /// </summary>
        public long SignalTypeSelectedValue
        {
            get => _signalTypeValue;
            set
            {
                // This setter notifies on every set, even when the value is unchanged.
                _signalTypeValue = value;
                NotifyPropertyChanged(nameof(SignalTypeSelectedValue));
            }
        }

        private void BrowseCommandHandler(object param)
        {
            var browseFile = new OpenFileDialog
            {
                Title = Resources.Strings.LoadReferenceWaveform,
                AddExtension = true,
                CheckFileExists = true,
                DefaultExt = "tdms",
                Filter = "TDMS|*.tdms",
                ValidateNames = false
            };
            // The dialog result is ignored; on cancel FileName stays empty, and the check below
            // keeps the current path.
            browseFile.ShowDialog();
            if (string.IsNullOrEmpty(browseFile.FileName))
            {
                return;
            }
          
            FilePath = browseFile.FileName;
        }

        /// <summary>
        /// A null window is ignored, so the commands can run without a window parameter.
        /// </summary>
        private void CloseWindow(Window loadReferenceConfigurationPopUpView, bool dialogResult = true)
        {
            if (loadReferenceConfigurationPopUpView != null)
            {
                loadReferenceConfigurationPopUpView.DialogResult = dialogResult;
                loadReferenceConfigurationPopUpView.Close();
            }
        }

        private void OkCommandHandler(object param)
        {
            // All four attributes are written inside one update action, so the hardware gets them
            // as a single change.
            var updateAction = new UpdateAction(
                () =>
                {
                    _fileNameAttribute.CurrentValue = FilePath;
                    _idleDurationPresentAttribute.CurrentValue = IdleDurationPresent;
                    _signalTypeAttribute.CurrentValue = SignalTypeSelectedValue;
                    // Setting download to true and marking it dirty makes the load run even when
                    // the value was already true.
                    _downloadWaveformAttribute.CurrentValue = true;
                    _downloadWaveformAttribute.MarkDirty();
                },
                (UpdateBehavior.Action | UpdateBehavior.RefreshView));

            // The window closes with a true result right after the update is handed to the
            // instrument.
            _instrument.UpdateHardwareWithAction(updateAction);
            CloseWindow(param as Window);
        }

        private void CancelCommandHandler(object param)
        {
            CloseWindow(param as Window, false);
        }
    }
}
