// Stand-in for the host framework's device identifier.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Identifies a device by name.
    /// </summary>
    public sealed class DeviceIdentifier
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DeviceIdentifier(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets the device name; empty for a virtual device.
        /// </summary>
        public string Name { get; }
    }
}
