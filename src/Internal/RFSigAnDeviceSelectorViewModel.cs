using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model of <see cref="RFSigAnDeviceSelector"/>: lists the devices of a multi-slot
    /// instrument, keeps the one the user picks, and asks the window to close after OK or Cancel.
    /// </summary>
    internal sealed class RFSigAnDeviceSelectorViewModel : BaseViewModel
    {
        private readonly List<string> _deviceNames;
        private string _selectedDevice;

        public event EventHandler RequestClose;

        /// <summary>
        /// The first device is selected at the start, so OK applies it unless the user picks
        /// another one.
        /// </summary>
        public RFSigAnDeviceSelectorViewModel(IEnumerable<string> deviceNames)
        {
            _deviceNames = deviceNames.ToList();
            _selectedDevice = _deviceNames.FirstOrDefault();
            OkCommand = new RelayCommand(o => OnRequestClose(), o => SelectedDevice != null);
            CancelCommand = new RelayCommand(o => OnRequestClose());
        }

        public IReadOnlyList<string> DeviceNames => _deviceNames;

        public string SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                if (_selectedDevice != value)
                {
                    _selectedDevice = value;
                    NotifyPropertyChanged(nameof(SelectedDevice));
                }
            }
        }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        private void OnRequestClose()
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
