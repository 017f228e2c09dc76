// Stand-in for the host's description of the channel to create for a device.
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Describes the channel to create for a device.
    /// </summary>
    public interface IChannelSpecification
    {
        /// <summary>
        /// The device source the channel starts with.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Identifies the product of the device.
        /// </summary>
        string ProductIdentifier { get; }

        /// <summary>
        /// Whether the device is present.
        /// </summary>
        DevicePresence DevicePresence { get; }
    }
}
