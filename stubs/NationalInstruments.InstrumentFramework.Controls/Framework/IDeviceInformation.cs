// Stand-in for the host framework's information about one device.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.Core;

    /// <summary>
    /// Information about one device.
    /// </summary>
    public interface IDeviceInformation
    {
        /// <summary>
        /// Gets the identifier of the device.
        /// </summary>
        DeviceIdentifier DeviceIdentifier { get; }

        /// <summary>
        /// Gets whether the device is present.
        /// </summary>
        DevicePresence DevicePresence { get; }
    }
}
