// Stand-in for the host framework's device identification record.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// How the host finds a device.
    /// </summary>
    public sealed class DeviceIdentificationInformation
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DeviceIdentificationInformation(DeviceIdentifier deviceIdentifier)
        {
            this.DeviceIdentifier = deviceIdentifier;
        }

        /// <summary>
        /// Gets the identifier of the device.
        /// </summary>
        public DeviceIdentifier DeviceIdentifier { get; }
    }
}
