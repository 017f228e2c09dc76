// Stand-in for the host's bundle of values a hardware channel is created from.
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The values a hardware channel is created from.
    /// </summary>
    /// <typeparam name="TDeviceCapabilities">The capabilities type of the channel's device.</typeparam>
    public sealed class HardwareChannelConstructorParameters<TDeviceCapabilities>
    {
        /// <summary>
        /// Creates the bundle.
        /// </summary>
        /// <param name="name">The channel's name.</param>
        /// <param name="alias">The name shown to users.</param>
        /// <param name="source">The device source the channel starts with.</param>
        /// <param name="channelIndex">The channel's position in its collection.</param>
        /// <param name="channelCollection">The collection the channel belongs to.</param>
        /// <param name="nameValidator">Checks the channel's name.</param>
        /// <param name="productIdentifier">Identifies the device's product.</param>
        /// <param name="devicePresence">Whether the device is present.</param>
        /// <param name="capabilities">The device's capabilities.</param>
        /// <param name="instrumentServices">The services of the instrument.</param>
        public HardwareChannelConstructorParameters(
            string name,
            string alias,
            string source,
            int channelIndex,
            IChannelCollection channelCollection,
            INameValidator nameValidator,
            string productIdentifier,
            DevicePresence devicePresence,
            TDeviceCapabilities capabilities,
            IQueryService instrumentServices)
        {
            this.Source = source;
            this.ChannelCollection = channelCollection;
            this.DevicePresence = devicePresence;
            this.Capabilities = capabilities;
        }

        /// <summary>
        /// The device source the channel starts with.
        /// </summary>
        public string Source { get; }

        /// <summary>
        /// The collection the channel belongs to.
        /// </summary>
        public IChannelCollection ChannelCollection { get; }

        /// <summary>
        /// Whether the device is present.
        /// </summary>
        public DevicePresence DevicePresence { get; }

        /// <summary>
        /// The device's capabilities.
        /// </summary>
        public TDeviceCapabilities Capabilities { get; }
    }
}
