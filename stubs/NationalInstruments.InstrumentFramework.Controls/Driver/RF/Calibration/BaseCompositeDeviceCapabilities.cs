// Stand-in for the host's base class of capabilities that combine all devices of the device manager.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Capabilities that combine those of every device the device manager knows.
    /// </summary>
    /// <typeparam name="TDeviceCapabilities">The capabilities type of the devices.</typeparam>
    public abstract class BaseCompositeDeviceCapabilities<TDeviceCapabilities> : IDeviceCapabilities
        where TDeviceCapabilities : IDeviceCapabilities
    {
        private readonly IDeviceManager _deviceManager;

        /// <summary>
        /// Creates the capabilities of the devices of <paramref name="deviceManager"/>.
        /// </summary>
        protected BaseCompositeDeviceCapabilities(IDeviceManager deviceManager)
        {
            this._deviceManager = deviceManager;
        }

        /// <summary>
        /// The product names of the devices, separated by commas.
        /// </summary>
        public virtual string ProductName => string.Join(", ", this.Devices.Select(device => device.ProductName).Distinct());

        /// <summary>
        /// The serial numbers of the devices, separated by commas.
        /// </summary>
        public virtual string SerialNumber => string.Join(", ", this.Devices.Select(device => device.SerialNumber));

        /// <summary>
        /// The sources of all devices.
        /// </summary>
        public IEnumerable<string> Sources => this.Devices.SelectMany(device => device.Sources).Distinct();

        private IEnumerable<TDeviceCapabilities> Devices => this._deviceManager.DeviceIdentificationInformations
            .Select(information => this._deviceManager.GetDeviceInformation(information))
            .Select(device => this._deviceManager.GetDeviceCapabilities(device.DeviceIdentifier))
            .OfType<TDeviceCapabilities>();
    }
}
