// Stand-in for the host's information about a device the driver layer found.
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A device and whether it is present.
    /// </summary>
    public sealed class DeviceInformation : IDeviceInformation
    {
        /// <summary>
        /// Describes the device named <paramref name="name"/>.
        /// </summary>
        public DeviceInformation(string name, DevicePresence devicePresence)
        {
            this.DeviceIdentifier = new DeviceIdentifier(name);
            this.DevicePresence = devicePresence;
        }

        /// <inheritdoc />
        public DeviceIdentifier DeviceIdentifier { get; }

        /// <inheritdoc />
        public DevicePresence DevicePresence { get; }
    }
}
