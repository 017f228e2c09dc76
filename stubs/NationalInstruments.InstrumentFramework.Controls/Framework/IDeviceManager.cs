// Stand-in for the host framework's device manager contract.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// Knows the devices and their capabilities.
    /// </summary>
    public interface IDeviceManager
    {
        /// <summary>
        /// Gets the devices the user chose before.
        /// </summary>
        IEnumerable<IDeviceInformation> PreferredDevices { get; }

        /// <summary>
        /// Gets every known device.
        /// </summary>
        IEnumerable<DeviceIdentificationInformation> DeviceIdentificationInformations { get; }

        /// <summary>
        /// Gets the information of a device.
        /// </summary>
        IDeviceInformation GetDeviceInformation(DeviceIdentificationInformation deviceIdentificationInformation);

        /// <summary>
        /// Gets the capabilities of a device.
        /// </summary>
        IDeviceCapabilities GetDeviceCapabilities(DeviceIdentifier deviceIdentifier);
    }
}
