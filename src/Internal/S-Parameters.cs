using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Forms;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View Model for the Loading s-parameters.
    /// </summary>
    internal class DeembeddingPopUpViewModel : BaseViewModel
    {
        #region Fiedls

        private IInstrumentViewModelInternal instrumentViewModel;

        private string filePath;

        private SParameterOrientation selectedSParameterOrientation;

        private InterpolationType selectedInterpolation;

        private LinearInterpolationFormat selectedLinearInterpolationFormat;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DeembeddingPopUpViewModel"/> class.
        /// </summary>
        public DeembeddingPopUpViewModel(IInstrumentViewModelInternal instrumentViewModel,
            IEnumAttribute<Port> selectedPortAttribute, IEnumAttribute<string> activeTableNameAttribute)
        {
            // The port and the active table name are read once here. Later changes to those
            // attributes do not reach this dialog.
            this.instrumentViewModel = instrumentViewModel;
            this.SParameterDictionary = this.CreateSParameterOrientationDictionary();
            this.SelectedPort = selectedPortAttribute.CurrentValue.PortName;
            this.SelectedActiveTableName = activeTableNameAttribute.CurrentValueAsString;
            this.LinearInterpolationDictionary = this.CreateLinearInterpolationDictionary();
            this.InterpolationDictionary = this.CreateInterpolationDictionary();
            this.filePath = string.Empty;
            // Initial selections for a new dialog. Each must be a key in the matching dictionary,
            // or its ComboBox shows no selection.
            this.selectedSParameterOrientation = SParameterOrientation.Port2TowardsDUT;
            this.selectedInterpolation = InterpolationType.Linear;
            this.selectedLinearInterpolationFormat = LinearInterpolationFormat.RealAndImaginary;


            // All three commands can always execute, so OK runs even with an empty file path.
            this.BrowseCommand = new RelayCommand(this.BrowseCommandHandler, (object o) => true);
            this.OkCommand = new RelayCommand(this.OkCommandHandler, (object o) => true);
            this.CancelCommand = new RelayCommand(this.OnRequestClose, (object o) => true);
        }

        /// <summary>
        /// Event allowing the view to listen for close requests.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// Gets or sets the browse command.
        /// </summary>
        public ICommand BrowseCommand { get; set; }

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        public ICommand OkCommand { get; private set; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets a label representing the File Path Label.
        /// </summary>
        public string FilePathLabel => Strings.FilePathLabel;

        /// <summary>
        /// Gets a label representing the S Parameter Orientation Label.
        /// </summary>
        public string SParameterOrientationLabel => Strings.SParameterOrientationLabel;

        /// <summary>
        /// Gets a label representing the Interpolation Label.
        /// </summary>
        public string InterpolationLabel => Strings.InterpolationLabel;

        /// <summary>
        /// Gets a label representing the  Liniear Interpolation Format Label.
        /// </summary>
        public string LinearInterpolationFormatLabel => Strings.LinearInterpolationFormatLabel;

        /// <summary>
        /// Dictionary for the available sParameter Orientations.
        /// </summary>
        public Dictionary<SParameterOrientation, string> SParameterDictionary { get; }

        /// <summary>
        /// Dictionary for the available InterpolationType.
        /// </summary>
        public Dictionary<InterpolationType, string> InterpolationDictionary { get; }

        /// <summary>
        /// Dictionary for the available LinearInterpolationFormat.
        /// </summary>
        public Dictionary<LinearInterpolationFormat, string> LinearInterpolationDictionary { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the interpolation can be chosen; when it
        /// cannot, the default interpolation is used.
        /// </summary>
        public bool IsInterpolationTypeSupported { get; set; } = true;

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                // Notifies only on a real change. The TextBox binding updates on every keystroke,
                // so this avoids redundant notifications.
                if (this.filePath != value)
                {
                    this.filePath = value;
                    NotifyPropertyChanged("FilePath");
                }
            }
        }

        /// <summary>
        /// Gets or sets selected sparameter orientation.
        /// </summary>
        public SParameterOrientation SelectedSParameterOrientation
        {
            get
            {
                return this.selectedSParameterOrientation;
            }
            set
            {
                // Unlike FilePath, this setter and the ones below notify even when the value is
                // unchanged.
                this.selectedSParameterOrientation = value;
                NotifyPropertyChanged("SelectedSParameterOrientation");
            }
        }


        /// <summary>
        /// Gets or sets selected interpolation.
        /// </summary>
        public InterpolationType SelectedInterpolation
        {
            get
            {
                return this.selectedInterpolation;
            }
            set
            {
                this.selectedInterpolation = value;
                NotifyPropertyChanged("SelectedInterpolation");
            }
        }

        /// <summary>
        /// Gets or sets selected linear interpolation format.
        /// </summary>
        public LinearInterpolationFormat SelectedLinearInterpolationFormat
        {
            get
            {
                return this.selectedLinearInterpolationFormat;
            }
            set
            {
                this.selectedLinearInterpolationFormat = value;
                NotifyPropertyChanged("SelectedLinearInterpolationFormat");
            }
        }

        /// <summary>
        /// Holds the port name only, not its display alias, because DeembeddingParameters
        /// identifies the port by name.
        /// </summary>
        private string SelectedPort { get; set; }

        private string SelectedActiveTableName { get; set; }

        #region Private Methods

        /// <summary>
        /// The keys are what the ComboBox's SelectedValue binds to, and the values are the display
        /// text. Keys must match the selected property's enum type.
        /// </summary>
        private Dictionary<SParameterOrientation, string> CreateSParameterOrientationDictionary()
        {
            return new Dictionary<SParameterOrientation, string>
            {
                {SParameterOrientation.Port1TowardsDUT, "Port1 Towards DUT"},
                {SParameterOrientation.Port2TowardsDUT, "Port2 Towards DUT"}
            };
        }

        private Dictionary<InterpolationType, string> CreateInterpolationDictionary()
        {
            // The display text is the enum member name itself.
            return new Dictionary<InterpolationType, string>{
                {InterpolationType.Nearest, InterpolationType.Nearest.ToString()},
                {InterpolationType.Linear, InterpolationType.Linear.ToString()},
                {InterpolationType.Spline, InterpolationType.Spline.ToString()}
            };
        }

        private Dictionary<LinearInterpolationFormat, string> CreateLinearInterpolationDictionary()
        {
            return new Dictionary<LinearInterpolationFormat, string>
            {
                {LinearInterpolationFormat.RealAndImaginary, "Real and Imaginary" },
                {LinearInterpolationFormat.MagnitudeAndPhase, "Magnitude and Phase" },
                {LinearInterpolationFormat.Magnitude_dB_AndPhase, "Magnitude(dB) and Phase" },
            };
        }

        private void BrowseCommandHandler(object param)
        {
            // A cancelled dialog leaves FileName empty, so the existing FilePath is kept.
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Title = Strings.LoadSParameterWindowTitle;
            openFile.AddExtension = true;
            openFile.CheckFileExists = true;
            openFile.DefaultExt = "s2p";
            openFile.Filter = "|*.s2p";
            openFile.ValidateNames = false;

            openFile.ShowDialog();
            if (string.IsNullOrEmpty(openFile.FileName))
            {
                return;
            }
            this.FilePath = openFile.FileName;
        }

        private void OkCommandHandler(object param)
        {
            // Both names stay empty unless the active table name splits into exactly two parts.
            var calibrationPlaneName = string.Empty;
            var tableName = string.Empty;
            ExtractCalibrationPlaneNameAndTableNameFromActiveTableName(this.SelectedActiveTableName, ref calibrationPlaneName, ref tableName);
            DeembeddingParameters deembeddingParameters = new DeembeddingParameters(this.FilePath, this.SelectedPort, calibrationPlaneName, tableName, this.SelectedSParameterOrientation, this.SelectedInterpolation, this.SelectedLinearInterpolationFormat);
            // The table is loaded before the dialog closes. An exception here leaves the dialog
            // open.
            this.instrumentViewModel.LoadSParameterExternalAttenuationTableFromS2pFile(deembeddingParameters);
            this.OnRequestClose(param);
        }

        private void ExtractCalibrationPlaneNameAndTableNameFromActiveTableName(string selectedActiveTableName,ref string calibrationPlaneName, ref string tableName)
        {
            if (!string.IsNullOrEmpty(selectedActiveTableName))
            {
                // Example: "Plane1/Table1" gives plane "Plane1" and table "Table1". "A/B/C", or a
                // name with no slash, leaves both empty.
                var nameStrings = selectedActiveTableName.Split('/');
                if (nameStrings.Length == 2)
                {
                    calibrationPlaneName = nameStrings[0];
                    tableName = nameStrings[1];
                }
            }
        }

        private void OnRequestClose(object obj)
        {
            // With no subscriber attached, nothing happens.
            this.RequestClose?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A structure that represents all the values used to update the selected external deembedding table with the new updated SParameter traces. 
    /// </summary>
    public struct DeembeddingParameters
    {
        /// <summary>
        /// Contructs the S-Parameter Struct
        /// </summary>
        /// <param name="s2pFilePath">The full path of the s2p file.</param>
        /// <param name="port">The RFSigAn port to update.</param>
        /// <param name="calibrationPlaneName">The name of the calibration plane.</param>
        /// <param name="tableName">The name of the external attenuation table that needs to be updated.</param>
        /// <param name="sparameterOrientation">The S-parameter orientation.</param>
        /// <param name="interpolationType">The interpolation type.</param>
        /// <param name="linearInterpolationFormat">The linear interpolation format.</param>
        public DeembeddingParameters(string s2pFilePath, string port, string calibrationPlaneName, string tableName, SParameterOrientation sparameterOrientation, InterpolationType interpolationType, LinearInterpolationFormat linearInterpolationFormat)
        {
            // A plain immutable value holder. Every field is copied as given, with no validation.
            this.S2pFilePath = s2pFilePath;
            this.Port = port;
            this.CalibrationPlaneName = calibrationPlaneName;
            this.TableName = tableName;
            this.SParameterOrientation = sparameterOrientation;
            this.InterpolationType = interpolationType;
            this.LinearInterpolationFormat = linearInterpolationFormat;
        }

        /// <summary>
        /// Gets the s2p file path .
        /// </summary>
        public string S2pFilePath { get; }

        /// <summary>
        /// Gets the RFSigAn port to update.
        /// </summary>
        public string Port { get; }

        /// <summary>
        /// Gets the name of the calibration plane.
        /// </summary>
        public string CalibrationPlaneName { get; }

        /// <summary>
        /// Gets the name of the external attenuation table.
        /// </summary>
        public string TableName { get; }

        /// <summary>
        /// Gets the rfsigan property SParameterOrientation to be set once the table is updated.
        /// </summary>
        public SParameterOrientation SParameterOrientation { get; }

        /// <summary>
        /// Gets the rfsigan property InterpolationType to be set once the table is updated.
        /// </summary>
        public InterpolationType InterpolationType { get; }

        /// <summary>
        /// Gets the rfsigan property LinearInterpolationFormat to be set once the table is updated.
        /// </summary>
        public LinearInterpolationFormat LinearInterpolationFormat { get; }
    }
}
