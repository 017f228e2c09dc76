// Stand-in for the host's base class of a hardware channel: a device source with its attributes and configuration.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Semiconductor.Specifications;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Base class of a channel that uses one source of a device. It keeps the source attribute's choices to
    /// the sources the device offers and calls the derived class to configure the driver and exchange its
    /// configuration.
    /// </summary>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    /// <typeparam name="TDeviceCapabilities">The device capabilities type.</typeparam>
    public abstract class HardwareChannel<TDriverOperations, TDeviceCapabilities> : IChannel, IDeviceDiscoveryObserver, IConfigurationExchange
        where TDriverOperations : IDriverOperations
        where TDeviceCapabilities : IDeviceCapabilities
    {
        private readonly SourceSearchNotificationHandler _sourceSearchNotificationHandler = new SourceSearchNotificationHandler();
        private readonly IChannelCollection _channelCollection;

        /// <summary>
        /// Creates the channel from <paramref name="parameters"/>.
        /// </summary>
        protected HardwareChannel(HardwareChannelConstructorParameters<TDeviceCapabilities> parameters)
        {
            this._channelCollection = parameters.ChannelCollection;
            this.DevicePresence = parameters.DevicePresence;
            this.DeviceCapabilities = parameters.Capabilities;
        }

        /// <summary>
        /// Creates a copy of <paramref name="clone"/> that belongs to <paramref name="channelCollection"/>.
        /// </summary>
        protected HardwareChannel(HardwareChannel<TDriverOperations, TDeviceCapabilities> clone, IChannelCollection channelCollection)
        {
            this._channelCollection = channelCollection;
            this.DevicePresence = clone.DevicePresence;
            this.DeviceCapabilities = clone.DeviceCapabilities;
        }

        /// <summary>
        /// The attribute that holds the device source the channel uses.
        /// </summary>
        public abstract IEnumAttribute<string> Source { get; protected set; }

        /// <summary>
        /// The attribute that holds the function the channel's device performs.
        /// </summary>
        public abstract IEnumAttribute<string> ActiveFunction { get; protected set; }

        /// <inheritdoc/>
        public DevicePresence DevicePresence { get; }

        /// <summary>
        /// The channel's pin and site configuration.
        /// </summary>
        public IPinSiteConfiguration PinSiteConfiguration { get; protected set; }

        /// <summary>
        /// The capabilities of the channel's device.
        /// </summary>
        protected TDeviceCapabilities DeviceCapabilities { get; }

        /// <summary>
        /// The sources the channels of the collection use.
        /// </summary>
        protected IEnumerable<string> ActiveSources => this._channelCollection.Channels
            .OfType<HardwareChannel<TDriverOperations, TDeviceCapabilities>>()
            .Where(channel => channel.Source != null)
            .Select(channel => channel.Source.CurrentValue);

        /// <summary>
        /// Tells whether a source the device offers may be chosen for this channel.
        /// </summary>
        protected abstract Predicate<string> ShouldConsiderSource { get; }

        /// <summary>
        /// Whether a rename is refused when the product identifiers differ.
        /// </summary>
        protected abstract bool PreventRenamesWhenPidsAreDifferent { get; }

        /// <summary>
        /// Whether the source choices are updated when the device is renamed by force.
        /// </summary>
        protected abstract bool UpdateSourceDropDownOnForceRename { get; }

        /// <summary>
        /// Whether the channel switches to another source when its source is no longer offered.
        /// </summary>
        protected abstract bool AllowAutomaticSourceSwitchWhenSourceUnsupported { get; }

        /// <summary>
        /// Returns a copy of the channel that belongs to <paramref name="channelCollection"/>.
        /// </summary>
        public abstract IChannel Duplicate(IChannelCollection channelCollection);

        /// <summary>
        /// Whether the channel is the one a pin map connection names.
        /// </summary>
        public abstract bool MatchesPinMapConnection(IConnection connection);

        /// <summary>
        /// Returns the channel's attributes whose change changes the layout.
        /// </summary>
        public abstract IEnumerable<IAttribute> GetChannelAttributesCausingLayoutChange();

        /// <summary>
        /// Configures the driver for the channel by calling <see cref="ConfigureChannel"/>.
        /// </summary>
        public void Configure(TDriverOperations driverOperations, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            this.ConfigureChannel(driverOperations, this._sourceSearchNotificationHandler, updateInformation, preferredSessionType);
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new IAttribute[] { this.Source, this.ActiveFunction }
                .Where(attribute => attribute != null)
                .Concat(this.CollectSynchronizedHardwareChannelAttributes());
        }

        /// <inheritdoc/>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            lexicon.ExchangeConfiguration(container, nameof(this.Source), this.Source, export);
            this.ExchangeHardwareChannelConfiguration(lexicon, container, export);
        }

        /// <inheritdoc/>
        public void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
            this.OnDiscoveredChannelsChanged();
        }

        /// <inheritdoc/>
        public void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
            this.OnDiscoveredChannelsChanged();
        }

        /// <inheritdoc/>
        public void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName)
        {
            this.OnDiscoveredChannelsChanged();
        }

        /// <summary>
        /// Creates the source attribute holding <paramref name="source"/>.
        /// </summary>
        protected IEnumAttribute<string> CreateSourceAttribute(string source, UpdateBehavior updateBehavior)
        {
            return new EnumAttribute<string>(
                AttributeAccessBehavior.AlwaysReadWrite,
                updateBehavior,
                new HelpSource(),
                new Dictionary<string, string> { { source, source } },
                source);
        }

        /// <summary>
        /// Sets the source attribute's choices to the device's sources that <see cref="ShouldConsiderSource"/>
        /// accepts. A source that is no longer offered is replaced by the first choice when
        /// <see cref="AllowAutomaticSourceSwitchWhenSourceUnsupported"/> is true, and kept otherwise.
        /// </summary>
        protected void UpdateSourceAttribute()
        {
            var sources = this.GetSupportedSources().Where(source => this.ShouldConsiderSource(source)).Distinct().ToList();
            var value = this.Source.CurrentValue;
            if (!sources.Contains(value))
            {
                if (this.AllowAutomaticSourceSwitchWhenSourceUnsupported && sources.Count > 0)
                {
                    value = sources[0];
                }
                else
                {
                    sources.Add(value);
                }
            }

            this.Source.UpdateSupportedEnumValuePairsAndValue(sources.ToDictionary(source => source, source => source), value);
        }

        /// <summary>
        /// Returns the sources the device offers.
        /// </summary>
        protected abstract IEnumerable<string> GetSupportedSources();

        /// <summary>
        /// Called when device discovery changed the channels.
        /// </summary>
        protected abstract void OnDiscoveredChannelsChanged();

        /// <summary>
        /// Configures the driver for the channel.
        /// </summary>
        protected abstract void ConfigureChannel(TDriverOperations driverOperations, SourceSearchNotificationHandler handler, IUpdateInformation updateInformation, SessionType preferredSessionType);

        /// <summary>
        /// Returns the attributes of the derived channel that the host keeps in step.
        /// </summary>
        protected abstract IEnumerable<IAttribute> CollectSynchronizedHardwareChannelAttributes();

        /// <summary>
        /// Exchanges the derived channel's configuration with the container.
        /// </summary>
        protected abstract void ExchangeHardwareChannelConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);
    }
}
