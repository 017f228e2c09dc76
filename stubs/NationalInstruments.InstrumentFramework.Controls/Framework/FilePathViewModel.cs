// Stand-in for the host framework's view model of a file path setting.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.Document;
    using NationalInstruments.InstrumentFramework.RF.Calibration;

    /// <summary>
    /// Shows a file path attribute and lets the user pick another file.
    /// </summary>
    public class FilePathViewModel : BaseViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IFilePathAttribute _filePathAttribute;
        private readonly Dictionary<string, string> _fileDialogFilters;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public FilePathViewModel(IInstrumentViewModel instrumentViewModel, IFilePathAttribute filePathAttribute, Dictionary<string, string> fileDialogFilters, WaveformFileType fileType)
        {
            this._instrumentViewModel = instrumentViewModel;
            this._filePathAttribute = filePathAttribute;
            this._fileDialogFilters = fileDialogFilters;
        }

        /// <summary>
        /// Gets or sets the label shown beside the path.
        /// </summary>
        public string ControlLabel { get; set; }

        /// <summary>
        /// Gets or sets the path; setting it updates the attribute through the instrument.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this._filePathAttribute.CurrentValue;
            }

            set
            {
                this._instrumentViewModel.Instrument.UpdateHardwareWithAction(new UpdateAction(() => this._filePathAttribute.CurrentValue = value, UpdateBehavior.UpdateOnValueChanged));
                this.NotifyPropertyChanged(nameof(this.FilePath));
            }
        }

        /// <summary>
        /// Lets the user pick a file and takes its path unless the dialog was canceled.
        /// </summary>
        public void Browse()
        {
            var path = DialogUtilities.BrowseForFile(this.ControlLabel, this.FilePath, this._fileDialogFilters);
            if (!string.IsNullOrEmpty(path))
            {
                this.FilePath = path;
            }
        }
    }
}
