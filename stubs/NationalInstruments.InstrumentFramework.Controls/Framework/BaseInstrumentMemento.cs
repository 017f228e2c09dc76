// Stand-in for the host framework's base instrument memento: holds the host-side attributes, the attribute sources and the channels.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.Core;
    using NationalInstruments.InstrumentFramework.Converters;
    using NationalInstruments.InstrumentFramework.Debug;
    using NationalInstruments.InstrumentFramework.RF.Calibration;
    using NationalInstruments.Semiconductor.Specifications;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Base of instrument mementos. The host creates one memento the user edits and one the driver is configured from.
    /// </summary>
    public abstract class BaseInstrumentMemento : IChannelCollection
    {
        private readonly List<IAttributeSource> _attributeSources = new List<IAttributeSource>();
        private readonly List<IChannel> _channels = new List<IChannel>();
        private readonly List<string> _activeDevices = new List<string>();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        protected BaseInstrumentMemento(
            string displayName,
            MonitorMode monitorMode,
            IChannelQueueManager channelQueueManager,
            EmptyDisplaySettings displaySettings,
            DebugConfiguration debugConfiguration,
            IDriverAttributeFactory driverAttributeFactory,
            INameValidator nameValidator,
            IQueryService instrumentServices,
            IDeviceManager deviceManager)
        {
            this.DisplayName = displayName;
            this.ChannelQueueManager = channelQueueManager;
            this.DebugConfiguration = debugConfiguration;
            this.NameValidator = nameValidator;
            this.InstrumentServices = instrumentServices;
            this.DeviceManager = deviceManager;
            this.MonitorMode = CreateEnumAttribute(monitorMode);
            this.DebugStatus = CreateEnumAttribute(Converters.DebugStatus.Inactive);
            this.Server = new EnumAttribute<GrpcDeviceServerIdentifier>(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), new Dictionary<GrpcDeviceServerIdentifier, string>(), null);
            this.IsInteractionEnabled = new BooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), true, bool.TrueString, bool.FalseString);
            this.DebugConfiguration.UpdateInstrumentDebugState(this.MonitorMode.CurrentValue, this.DebugStatus.CurrentValue);
        }

        /// <summary>
        /// Gets the display name of the instrument.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the attribute that tells whether the user may interact with the instrument.
        /// </summary>
        public IBooleanAttribute IsInteractionEnabled { get; }

        /// <summary>
        /// Gets the monitor mode attribute.
        /// </summary>
        public IEnumAttribute<MonitorMode> MonitorMode { get; }

        /// <summary>
        /// Gets the debug status attribute.
        /// </summary>
        public IEnumAttribute<DebugStatus> DebugStatus { get; }

        /// <summary>
        /// Gets the attribute naming the device server.
        /// </summary>
        public IEnumAttribute<GrpcDeviceServerIdentifier> Server { get; }

        /// <summary>
        /// Gets the debug configuration.
        /// </summary>
        public DebugConfiguration DebugConfiguration { get; }

        /// <summary>
        /// Gets the pin map service; a pin map the host loaded with connections is active.
        /// </summary>
        public IPinMapService PinMapService { get; } = new LoadedPinMap();

        /// <summary>
        /// Gets the names of the devices the channels use.
        /// </summary>
        public IEnumerable<string> ActiveDevices => this._activeDevices;

        /// <summary>
        /// Gets the channels.
        /// </summary>
        public IEnumerable<IChannel> Channels => this._channels;

        /// <summary>
        /// Gets the channels that take part in device discovery.
        /// </summary>
        public IEnumerable<IDeviceDiscoveryObserver> HardwareChannels => this._channels.OfType<IDeviceDiscoveryObserver>();

        /// <summary>
        /// Gets the names of the devices used to match pin map connections.
        /// </summary>
        public virtual IEnumerable<string> DevicesForPinMapMatching => this._activeDevices;

        /// <summary>
        /// Gets a value indicating whether the user may add channels.
        /// </summary>
        public virtual bool CanAddChannel => true;

        /// <summary>
        /// Gets a value indicating whether the user may remove channels.
        /// </summary>
        public virtual bool CanRemoveChannel => true;

        /// <summary>
        /// Gets a value indicating whether the user may enable and disable channels.
        /// </summary>
        public virtual bool CanEnableDisableChannel => true;

        /// <summary>
        /// Gets the name of the kind of channel.
        /// </summary>
        public abstract string ChannelType { get; }

        /// <summary>
        /// Gets the number of channels the instrument prefers.
        /// </summary>
        public virtual int PreferredNumberOfChannels => 1;

        /// <summary>
        /// Gets the attribute sources added to the memento.
        /// </summary>
        public IEnumerable<IAttributeSource> AttributeSources => this._attributeSources;

        /// <summary>
        /// Gets the queue of channel changes.
        /// </summary>
        protected IChannelQueueManager ChannelQueueManager { get; }

        /// <summary>
        /// Gets the validator of channel names.
        /// </summary>
        protected INameValidator NameValidator { get; }

        /// <summary>
        /// Gets the services of the instrument.
        /// </summary>
        protected IQueryService InstrumentServices { get; }

        /// <summary>
        /// Gets the device manager.
        /// </summary>
        protected IDeviceManager DeviceManager { get; }

        /// <summary>
        /// Gets the format of channel names; {0} is the channel index.
        /// </summary>
        protected abstract string ChannelNameFormat { get; }

        /// <summary>
        /// Gets the format of channel aliases; {0} is the channel index.
        /// </summary>
        protected abstract string ChannelAliasFormat { get; }

        /// <summary>
        /// Gets the observers told about device discovery.
        /// </summary>
        protected virtual IEnumerable<IDeviceDiscoveryObserver> DeviceDiscoveryObservers => Enumerable.Empty<IDeviceDiscoveryObserver>();

        /// <summary>
        /// Gets every attribute the host keeps in step: the host's own, the memento's, the sources' and the channels'.
        /// </summary>
        public IReadOnlyList<IAttribute> CollectAllSynchronizedAttributes()
        {
            var attributes = new List<IAttribute> { this.MonitorMode, this.DebugStatus, this.Server, this.IsInteractionEnabled };
            attributes.AddRange(this.CollectSynchronizedAttributes());
            attributes.AddRange(this._attributeSources.SelectMany(source => source.CollectSynchronizedAttributes()));
            attributes.AddRange(this._channels.SelectMany(channel => channel.CollectSynchronizedAttributes()));
            return attributes;
        }

        /// <summary>
        /// Creates one channel per device, then tells the memento and the device discovery observers about them.
        /// </summary>
        public void AddChannels(IEnumerable<IDeviceInformation> devices, DeviceListInformation deviceListInformation)
        {
            var addedChannels = new List<IChannel>();
            foreach (var device in devices)
            {
                var channel = this.CreateChannelForDevice(device, this._channels.Count);
                this._channels.Add(channel);
                this._activeDevices.Add(device.DeviceIdentifier.Name);
                addedChannels.Add(channel);
            }

            this.OnChannelsAdded(addedChannels, deviceListInformation);
            foreach (var observer in this.DeviceDiscoveryObservers.ToList())
            {
                observer.OnChannelsAdded(addedChannels, deviceListInformation);
            }
        }

        /// <summary>
        /// Updates the access of the attributes; <paramref name="initialize"/> is true the first time. While the
        /// instrument monitors, the memento's own attributes follow their monitor mode access behavior.
        /// </summary>
        public void UpdateAttributeAccess(bool initialize)
        {
            this.DebugConfiguration.UpdateInstrumentDebugState(this.MonitorMode.CurrentValue, this.DebugStatus.CurrentValue);
            var monitoring = this.MonitorMode.CurrentValue.IsMonitorMode(this.DebugStatus.CurrentValue) || this.MonitorMode.CurrentValue.IsWaitingForSessions(this.DebugStatus.CurrentValue);
            foreach (var attribute in this.CollectSynchronizedAttributes())
            {
                if (monitoring)
                {
                    attribute.AddAccessModifier(AttributeAccessModifier.Behavior);
                }
                else
                {
                    attribute.RemoveAccessModifier(AttributeAccessModifier.Behavior);
                }
            }

            this.UpdateAttributeAccessInternal(initialize);
        }

        /// <summary>
        /// Exchanges the configuration with the container: writes it when <paramref name="export"/> is true, reads it otherwise.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            this.ExchangeMementoConfiguration(lexicon, container, export);
        }

        /// <summary>
        /// Called after channels were added.
        /// </summary>
        public virtual void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
        }

        /// <summary>
        /// Called after channels were removed.
        /// </summary>
        public virtual void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
        }

        /// <summary>
        /// Called after channels were linked to another device.
        /// </summary>
        public virtual void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName)
        {
        }

        /// <summary>
        /// Asks the device manager again whether the device of each channel is present; a channel whose device presence
        /// changed is created again for the device.
        /// </summary>
        protected void UpdateDevicePresenceForChannels(DeviceListInformation deviceListInformation)
        {
            for (var channelIndex = 0; channelIndex < this._channels.Count; channelIndex++)
            {
                var identification = this.DeviceManager.DeviceIdentificationInformations.FirstOrDefault(information => information.DeviceIdentifier.Name == this._activeDevices[channelIndex]);
                var device = identification == null ? null : this.DeviceManager.GetDeviceInformation(identification);
                if (device != null && device.DevicePresence != this._channels[channelIndex].DevicePresence)
                {
                    this._channels[channelIndex] = this.CreateChannelForDevice(device, channelIndex);
                }
            }
        }

        /// <summary>
        /// Adds an attribute source whose attributes the host keeps in step.
        /// </summary>
        protected void AddAttributeSource(IAttributeSource attributeSource)
        {
            this._attributeSources.Add(attributeSource);
        }

        /// <summary>
        /// Removes an attribute source.
        /// </summary>
        protected void RemoveAttributeSource(IAttributeSource attributeSource)
        {
            this._attributeSources.Remove(attributeSource);
        }

        /// <summary>
        /// Gets the memento's own attributes the host keeps in step.
        /// </summary>
        protected abstract IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Exchanges the memento's own configuration with the container.
        /// </summary>
        protected abstract void ExchangeMementoConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        /// <summary>
        /// Creates a channel.
        /// </summary>
        protected abstract IChannel CreateChannel(string name, string alias, int channelIndex, IChannelCollection channelCollection, IChannelSpecification specification);

        /// <summary>
        /// Updates the access of the memento's attributes.
        /// </summary>
        protected abstract void UpdateAttributeAccessInternal(bool initialize);

        private IChannel CreateChannelForDevice(IDeviceInformation device, int channelIndex)
        {
            var capabilities = this.DeviceManager.GetDeviceCapabilities(device.DeviceIdentifier);
            var specification = new ChannelSpecification(capabilities.Sources.FirstOrDefault() ?? string.Empty, capabilities.ProductName, device.DevicePresence);
            return this.CreateChannel(string.Format(this.ChannelNameFormat, channelIndex), string.Format(this.ChannelAliasFormat, channelIndex), channelIndex, this, specification);
        }

        private static EnumAttribute<T> CreateEnumAttribute<T>(T value)
            where T : struct, System.Enum
        {
            var values = System.Enum.GetValues(typeof(T)).Cast<T>().Distinct().ToDictionary(item => item, item => item.ToString());
            return new EnumAttribute<T>(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), values, value);
        }

        private sealed class LoadedPinMap : IPinMapService
        {
            public bool IsActive => PinMapParser.Instance.Connections.Any();

            public string FullFilePath => PinMapParser.Instance.PinMapFullFilePath;
        }
    }
}
