// Stand-in for the host's device manager, filled with the one analyzer the driver layer offers.
using System.Collections.Generic;
using NationalInstruments.Core;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Knows one present analyzer, which is also the preferred device.
    /// </summary>
    public sealed class DeviceManager : IDeviceManager
    {
        private readonly DeviceInformation _device;
        private readonly DeviceCapabilities _capabilities;

        /// <summary>
        /// Creates the manager of the analyzer named <paramref name="deviceName"/>.
        /// </summary>
        public DeviceManager(string deviceName)
        {
            this._device = new DeviceInformation(deviceName, DevicePresence.Available);
            this._capabilities = new DeviceCapabilities(deviceName);
        }

        /// <inheritdoc />
        public IEnumerable<IDeviceInformation> PreferredDevices => new[] { this._device };

        /// <inheritdoc />
        public IEnumerable<DeviceIdentificationInformation> DeviceIdentificationInformations => new[] { new DeviceIdentificationInformation(this._device.DeviceIdentifier) };

        /// <inheritdoc />
        public IDeviceInformation GetDeviceInformation(DeviceIdentificationInformation deviceIdentificationInformation)
        {
            return deviceIdentificationInformation.DeviceIdentifier.Name == this._device.DeviceIdentifier.Name ? this._device : null;
        }

        /// <inheritdoc />
        public INI.IDeviceCapabilities GetDeviceCapabilities(DeviceIdentifier deviceIdentifier)
        {
            return deviceIdentifier.Name == this._device.DeviceIdentifier.Name ? this._capabilities : null;
        }
    }
}
