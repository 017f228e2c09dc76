// Stand-in for the host framework's device capabilities contract.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// What a device is and can do.
    /// </summary>
    public interface IDeviceCapabilities
    {
        /// <summary>
        /// Gets the product name.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the signal sources of the device.
        /// </summary>
        IEnumerable<string> Sources { get; }
    }
}
