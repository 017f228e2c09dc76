// Stand-in for the host's description of the channel to create for a device.
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Describes the channel to create for a device.
    /// </summary>
    public sealed class ChannelSpecification : IChannelSpecification
    {
        /// <summary>
        /// Creates the description.
        /// </summary>
        public ChannelSpecification(string source, string productIdentifier, DevicePresence devicePresence)
        {
            this.Source = source;
            this.ProductIdentifier = productIdentifier;
            this.DevicePresence = devicePresence;
        }

        /// <inheritdoc/>
        public string Source { get; }

        /// <inheritdoc/>
        public string ProductIdentifier { get; }

        /// <inheritdoc/>
        public DevicePresence DevicePresence { get; }
    }
}
