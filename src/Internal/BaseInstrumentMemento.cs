/*
 * Keeps the instrument-level state of a multi-mode instrument memento: one EnableModeAttribute per
 * supported mode, the list of mode objects built for the enabled ones, and the single active mode
 * that receives configure, query, result and data-capture calls. The enable attributes are the
 * source of truth. UpdateModeConfiguration compares them with _modes and asks _modeManager to add,
 * remove or change modes, while HandleModeAdded, HandleModeRemoved and HandleModeChanged maintain
 * _modes and ActiveMode. Saved configuration is JSON whose ModeGroup array holds one object per
 * mode with its name, a LoadedInDriver flag and the mode's own settings; import reads enabled and
 * loaded modes from it before rebuilding modes. LoadedModes records which modes the driver already
 * holds a session for, so driver defaults are sent only on a mode's first configure. Most members
 * dereference ActiveMode, so they need a mode to be active.
 */
using NationalInstruments;
using NationalInstruments.Core;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Adds mode handling, data-source selection, monitor-mode settings and data capture on top of
    /// the framework's base memento. It is abstract, so it is only used through derived types.
    /// </summary>
    internal abstract class BaseInstrumentMemento : NationalInstruments.InstrumentFramework.BaseInstrumentMemento, IInstrumentMemento
    {
        /// <summary>
        /// The order of steps matters. Capabilities come first because the plugin mode manager is
        /// created from them. _modeManager must be set before CreateEnableModesAttributes, because
        /// every EnableModeAttribute receives it. The IQ attribute and the repeated-attribute
        /// manager must exist before HandleModeAdded builds the default Mode. The base is given
        /// monitor mode Disabled.
        /// </summary>
        public BaseInstrumentMemento(string displayName, IDeviceManager deviceManager, IEnumerable<IDeviceInformation> devices, IChannelQueueManager channelQueueManager, IDriverAttributeFactory driverAttributeFactory, INameValidator nameValidator, IModeManager modeManager, IRepeatedAttributeSourceManager repeatedAttributeSourceManager, IQueryService instrumentServices)
            : base(displayName, NationalInstruments.InstrumentFramework.Converters.MonitorMode.Disabled, channelQueueManager, new EmptyDisplaySettings(), new DebugConfiguration(), driverAttributeFactory, nameValidator, instrumentServices, deviceManager)
        {
            // Only the first device supplies the primary capabilities. An empty devices sequence
            // makes First throw InvalidOperationException.
            _deviceCapabilities = CreateDeviceCapabilities(deviceManager, devices);
            _driverPluginModeManager = _deviceCapabilities.CreateModeManager();
            _modeManager = modeManager;
            RunMode = CreateRunModeAttribute();
            CanAcquire = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.UserRequest, new HelpSource(), initialValue: true);
            PinSiteAwarePreferencesChanged = CreatePinSiteAwarePreferencesChangedAttribute();
            DataSourceAttribute = CreateDataSourceAttribute();
            DataSourceFilePath = CreateDataSourceFilePathAttribute();
            _iqDataEnabledAttribute = CreateIQDataEnabledAttribute();
            BitfileAttribute = CreateCustomBitfileAttribute(_deviceCapabilities);
            ForceAllTracesEnabledAttribute = CreateForceAllTracesEnabledAttribute();
            DataCapturePartitionAttribute = CreateDataCapturePartitionAttribute();
            // ForceAllTracesEnabledAttribute must already exist here, because MonitorModeSettings
            // is built with it.
            _monitorModeSettings = new MonitorModeSettings(_driverPluginModeManager, ForceAllTracesEnabledAttribute);
            _repeatedAttributeSourceManager = repeatedAttributeSourceManager;
            RevertConfiguration = new RevertConfiguration();
            EnableModeAttributes = CreateEnableModesAttributes(_driverPluginModeManager.SupportedModes);
            // The default mode is built directly rather than through _modeManager.AddMode, and is
            // then made active. This matches CreateEnableModesAttributes, which sets only the
            // default mode's enable attribute to true.
            HandleModeAdded(_driverPluginModeManager.DefaultMode);
            HandleModeChanged(_driverPluginModeManager.DefaultMode);
        }

        public bool DebugControlSupported => _deviceCapabilities.DebugControlSupported;

        public bool MonitorModeSupported => _deviceCapabilities.MonitorModeSupported;

        public IEnumerable<string> SupportedModes => _driverPluginModeManager.SupportedModes;

        public string DefaultMode => _driverPluginModeManager.DefaultMode;

        public IEnumAttribute<RunMode> RunMode { get; private set; }

        public IEnumerable<EnableModeAttribute> EnableModeAttributes { get; private set; }

        public IBooleanAttribute CanAcquire { get; private set; }

        public IEnumerable<IAttributeSource> Modes => _modes;

        /// <summary>
        /// Only the active mode is registered as an attribute source. Assigning detaches the old
        /// mode before attaching the new one, and null leaves no mode source attached.
        /// </summary>
        public IMode ActiveMode
        {
            get { return _activeMode; }
            private set
            {
                if (_activeMode != null)
                {
                    RemoveAttributeSource(_activeMode);
                }

                _activeMode = value;
                if (value != null)
                {
                    AddAttributeSource(_activeMode);
                }
            }
        }

        public IEnumerable<string> ModeNames => _modes.Select(mode => mode.Name);

        /// <summary>
        /// Derived from the LoadedInDriver flags of the enable attributes, so it only ever holds
        /// supported mode labels.
        /// </summary>
        public IEnumerable<string> LoadedModes
        {
            get
            {
                return EnableModeAttributes
                    .Where(enableMode => enableMode.LoadedInDriver)
                    .Select(loadedMode => loadedMode.Label);
            }

            // Each flag is cleared and then set only if its label is in value. Names that match no
            // enable attribute are ignored. Example: with attributes A and B and value {"A"}, A
            // becomes loaded and B unloaded.
            set
            {
                foreach (EnableModeAttribute enableMode in EnableModeAttributes)
                {
                    enableMode.LoadedInDriver = false;
                    if (value.Contains(enableMode.Label))
                    {
                        enableMode.LoadedInDriver = true;
                    }
                }
            }
        }

        public override IEnumerable<string> DevicesForPinMapMatching => _deviceCapabilities.DeviceForPinMapMatching.ToEnumerable();

        /// <summary>
        /// True while either manager still has a pending update.
        /// </summary>
        public bool PendingUpdate => _modeManager.PendingUpdate || _repeatedAttributeSourceManager.PendingUpdate;

        public IModeManager ModeManager => _modeManager;

        public IMonitorModeFilter MonitorModeFilter => _monitorModeSettings.MonitorModeFilter;

        public IRepeatedAttributeSourceManager RepeatedAttributeSourceManager => _repeatedAttributeSourceManager;

        public IBooleanAttribute ForceAllTracesEnabledAttribute { get; }

        public IEnumAttribute<DataCapturePartition> DataCapturePartitionAttribute { get; }

        public override bool CanAddChannel => false;

        public override bool CanRemoveChannel => true;

        public override bool CanEnableDisableChannel => true;

        public override string ChannelType => NationalInstruments.InstrumentFramework.Resources.Strings.Input;

        public override int PreferredNumberOfChannels => 32;

        public long MonitorModeUpdateIntervalAsMultipleOfExecutePollInterval => _monitorModeSettings.CalculateUpdateIntervalAsMultipleOfExecutePollInterval();

        /// <summary>
        /// Throws NullReferenceException when no mode is active.
        /// </summary>
        public IEnumerable<IRepeatedAttributesCollection> AllAttributeCollections => ActiveMode.AllAttributeCollections;

        public MonitorModeSettings MonitorModeSettings => _monitorModeSettings;

        public RevertConfiguration RevertConfiguration { get; }

        public ISelfCalCapabilities SelfCalCapabilities => _deviceCapabilities.SelfCalCapabilities;

        public ISelfCalStepsToOmitCapabilities SelfCalStepsToOmitCapabilities => _deviceCapabilities.SelfCalCapabilities.SelfCalStepsToOmitCapabilities;

        public IBooleanAttribute PinSiteAwarePreferencesChanged { get; }

        public IEnumAttribute<DataSource> DataSourceAttribute { get; }

        public IFilePathAttribute DataSourceFilePath { get; }

        public NationalInstruments.InstrumentFramework.IEnumAttribute<string> BitfileAttribute { get; }

        protected override string ChannelNameFormat => UnlocalizedChannelNameFormat;

        protected override string ChannelAliasFormat => Strings.ChannelNameFormat;

        protected override IEnumerable<IDeviceDiscoveryObserver> DeviceDiscoveryObservers => HardwareChannels;

        public void UpdateAttributesCausingLayoutChange()
        {
            ActiveMode.UpdateAttributesCausingLayoutChange();
        }

        public string GetModeDisplayName(string modeName)
        {
            return _driverPluginModeManager.GetModeDisplayName(modeName);
        }

        /// <summary>
        /// The driver is switched to the active mode first, so the later steps act on that mode's
        /// session. First throws if no enable attribute is labelled with the active mode's name.
        /// </summary>
        public void ConfigureActiveMode(IDriverOperations driverOperations, IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> changedAttributes)
        {
            driverOperations.UpdateMode(ActiveMode.Name);

            // At this point, the driver definitely has a session for the active mode
            EnableModeAttribute activeModeEnableModeAttribute = EnableModeAttributes.First(enableMode => enableMode.Label == ActiveMode.Name);

            // SFP defaults are sent only the first time a mode is configured after it is loaded.
            // The flag stays set until LoadedModes is reassigned, for example by
            // EnableDefaultMode.
            if (!activeModeEnableModeAttribute.LoadedInDriver)
            {
                activeModeEnableModeAttribute.LoadedInDriver = true;
                ActiveMode.ConfigureSFPDefaults(driverOperations);
            }

            UpdateEnabledModesAccessFlag();

            // Warnings are cleared only when the data source or its file path is among the changed
            // attributes.
            if (ShouldClearWarnings(changedAttributes))
            {
                driverOperations.ClearWarnings();
            }

            // The data source is configured before the mode itself, so the mode's Configure runs
            // against the chosen source.
            ConfigureDataSource(driverOperations, changedAttributes);

            ActiveMode.Configure(driverOperations, _deviceCapabilities, changedAttributes);
            ActiveMode.LayoutManager.PerformLayout();
        }

        public void QueryActiveMode(IDriverOperations driverOperations)
        {
            // CanAcquire is refreshed from the driver before the access flags and the mode query.
            CanAcquire.CurrentValue = driverOperations.CanAcquire;
            UpdateEnabledModesAccessFlag();

            ActiveMode.Query(driverOperations, _deviceCapabilities);
            ActiveMode.LayoutManager.PerformLayout();
        }

        public void QueryUnvalidatedActiveMode(IDriverOperations driverOperations)
        {
            CanAcquire.CurrentValue = driverOperations.CanAcquire;
            UpdateEnabledModesAccessFlag();

            ActiveMode.QueryUnvalidated(driverOperations, _deviceCapabilities);
            ActiveMode.LayoutManager.PerformLayout();
        }

        /// <summary>
        /// Unlike QueryActiveMode, this leaves CanAcquire and the enable-mode access flags
        /// unchanged, and passes the monitor-mode filter to the mode.
        /// </summary>
        public void QueryActiveModeForMonitorMode(IDriverOperations driverOperations)
        {
            ActiveMode.QueryForMonitorMode(driverOperations, _deviceCapabilities, _monitorModeSettings.MonitorModeFilter);
            ActiveMode.LayoutManager.PerformLayout();
        }

        public void QueryUnvalidatedActiveModeForMonitorMode(IDriverOperations driverOperations)
        {
            ActiveMode.QueryUnvalidatedForMonitorMode(driverOperations, _deviceCapabilities, _monitorModeSettings.MonitorModeFilter);
            ActiveMode.LayoutManager.PerformLayout();
        }

        /// <summary>
        /// Adds the MonitorMode availability modifier to this memento's own synchronized attributes
        /// when monitor mode is Enabled, and removes it otherwise. Then every mode, not only the
        /// active one, updates its own attributes.
        /// </summary>
        public void UpdateAttributeAvailabilityForMonitorMode()
        {
            bool monitorModeOn = MonitorMode.CurrentValue == NationalInstruments.InstrumentFramework.Converters.MonitorMode.Enabled;
            CollectSynchronizedAttributes().OfType<IAttribute>().AddOrRemoveAvailabilityModifiers(AvailabilityModifierFlags.MonitorMode, monitorModeOn);
            _modes.ForEach(mode => mode.UpdateAttributeAvailabilityForMonitorMode(MonitorMode.CurrentValue));
        }

        public void UpdateDataSourceForMonitorMode()
        {
            // When IsStandaloneMode returns false for the current debug status, the data source is
            // forced back to Device, discarding a File selection.
            if (!MonitorMode.CurrentValue.IsStandaloneMode(DebugStatus.CurrentValue))
            {
                DataSourceAttribute.CurrentValue = DataSource.Device;
            }
        }

        public void UpdateActiveModeResults(IDriverOperations driverOperations)
        {
            ActiveMode.UpdateResults(driverOperations, _deviceCapabilities);
        }

        public void UpdateRawIQResults(IDriverOperations driverOperations)
        {
            ActiveMode.UpdateRawIQResults(driverOperations);
        }

        public void ClearActiveModeResults()
        {
            ActiveMode.ClearResults(true);
        }

        /// <summary>
        /// An unknown name makes FirstOrDefault return null, which detaches the previous mode and
        /// leaves no active mode. The result is returned so the caller can use the mode now in
        /// effect.
        /// </summary>
        public IMode HandleModeChanged(string newMode)
        {
            ActiveMode = _modes.FirstOrDefault(mode => mode.Name == newMode);
            return ActiveMode;
        }

        /// <summary>
        /// An empty string means no stored configuration, so the mode is built with an empty
        /// configuration string. Otherwise the matching ModeGroup entry is serialized and passed to
        /// the new Mode. No check for duplicate names is made, so adding an existing name adds a
        /// second mode.
        /// </summary>
        public IMode HandleModeAdded(string modeToAdd, string sfpOnlyAttributesExchangeConfiguration = "")
        {
            string modeConfiguration = string.Empty;

            if (sfpOnlyAttributesExchangeConfiguration != string.Empty)
            {
                // When no entry matches, GetModeJObject returns a new empty object.
                // modeConfiguration then becomes the text of an empty JSON object instead of an
                // empty string.
                JObject modeContainer = GetModeJObject(sfpOnlyAttributesExchangeConfiguration, modeToAdd);
                modeConfiguration = modeContainer.ToString();
            }

            var mode = new Mode(modeToAdd, _driverPluginModeManager, _repeatedAttributeSourceManager, _deviceCapabilities, new AttributeCreationInfo(PinMapService), _iqDataEnabledAttribute, modeConfiguration);
            _modes.Add(mode);
            // Initialization runs while the verify lock obtained from _modeManager for this mode
            // is held, and the lock is released when the using block ends.
            using (_modeManager.ObtainAttributeSourceVerifyLock(mode))
            {
                mode.InitializeMode(_deviceCapabilities, MonitorMode.CurrentValue);
            }

            // A mode that the driver already has loaded is invalidated, so its configuration is
            // sent again on the next configure.
            if (LoadedModes.Contains(modeToAdd))
            {
                mode.InvalidateConfiguration();
            }

            return mode;
        }

        /// <summary>
        /// Returns null when the name is unknown.
        /// </summary>
        public IMode HandleModeRemoved(string modeNameToRemove)
        {
            IMode removedMode = _modes.FirstOrDefault(mode => mode.Name == modeNameToRemove);
            _modes.Remove(removedMode);

            // Removing the active mode falls back to the first remaining mode in add order, or to
            // null when none remain.
            if (ActiveMode == removedMode)
            {
                ActiveMode = _modes.Any() ? _modes.First() : null;
            }

            return removedMode;
        }

        /// <summary>
        /// Works in four passes. It applies the stored per-mode settings to existing modes,
        /// requests modes that are enabled but not built, and removes modes that are built but
        /// disabled. Finally it requests a mode change if needed. Example: A is built, A is
        /// switched off and B is switched on. Pass two adds B, and pass three removes A because B
        /// keeps at least one mode enabled.
        /// </summary>
        public void UpdateModeConfiguration(string desiredActiveModeName, string sfpOnlyAttributesExchangeConfiguration = "")
        {
            if (sfpOnlyAttributesExchangeConfiguration != string.Empty)
            {
                var lexicon = new ConfigurationLexicon();
                foreach (IMode mode in _modes)
                {
                    JObject modeConfigurationObject = GetModeJObject(sfpOnlyAttributesExchangeConfiguration, mode.Name);
                    if (modeConfigurationObject.Count > 0)
                    {
                        // The mode's own name is passed as activeModeName, so the import branch
                        // accepts this entry.
                        ExchangeSFPOnlyConfiguration(lexicon, modeConfigurationObject, false, mode.Name);
                    }
                }
            }

            foreach (EnableModeAttribute enableMode in EnableModeAttributes)
            {
                if (!ModeNames.Contains(enableMode.Label) && enableMode.CurrentValue)
                {
                    _modeManager.AddMode(enableMode.Label, sfpOnlyAttributesExchangeConfiguration);
                }
            }

            foreach (EnableModeAttribute enableMode in EnableModeAttributes)
            {
                if (ModeNames.Contains(enableMode.Label) && !enableMode.CurrentValue)
                {
                    // If no mode is enabled, the disabled built mode is switched back on instead
                    // of being removed, so at least one stays enabled. Once one is re-enabled, Any
                    // is true for later iterations, so only the first such mode is kept.
                    if (!EnableModeAttributes.Any(x => x.CurrentValue))
                    {
                        enableMode.CurrentValue = true;
                    }
                    else
                    {
                        // MarkForDelete is called on the mode object before the manager is asked
                        // to remove it by name.
                        _modes.First(mode => mode.Name == enableMode.Label).MarkForDelete();
                        _modeManager.RemoveMode(enableMode.Label);
                    }
                }
            }

            // When no mode is active, the change is always requested, since null never equals the
            // desired name.
            if (ActiveMode?.Name != desiredActiveModeName)
            {
                _modeManager.ChangeMode(desiredActiveModeName);
            }
        }

        /// <summary>
        /// Export writes a ModeGroup array to container, with one object per built mode holding its
        /// name, its LoadedInDriver flag and the mode's own settings. Import instead expects a
        /// single mode object and applies it only when its Mode value equals activeModeName and a
        /// built mode has that name. Both branches cast container to JObject, so any other
        /// JContainer throws InvalidCastException.
        /// </summary>
        public void ExchangeSFPOnlyConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export, string activeModeName = "")
        {
            ConfigurationLexicon rFSigAnLexicon = (ConfigurationLexicon)lexicon;
            if (export)
            {
                JObject obj = (JObject)container;
                JArray modeGroup = new JArray();
                foreach (IMode mode in _modes)
                {
                    JObject modeJson = new JObject();
                    modeJson[rFSigAnLexicon.Mode] = mode.Name;
                    modeJson[rFSigAnLexicon.LoadedInDriver] = LoadedModes.Contains(mode.Name);
                    mode.ExchangeConfiguration(lexicon, modeJson, export);
                    modeGroup.Add(modeJson);
                }

                obj[rFSigAnLexicon.ModeGroup] = modeGroup;
            }
            else
            {
                JObject obj = (JObject)container;
                string modeName = obj[rFSigAnLexicon.Mode].ToString();
                if (activeModeName != modeName)
                {
                    return;
                }

                IMode activeMode = _modes.FirstOrDefault(m => m.Name.Equals(modeName));
                if (activeMode != null)
                {
                    activeMode.ExchangeConfiguration(lexicon, obj, export);
                }
            }
        }

        /// <summary>
        /// A null or empty configuration takes the enabled and loaded modes from the driver
        /// session. Otherwise they are read from the configuration text.
        /// </summary>
        public void UpdateEnabledModes(IDriverOperations driverOperations, string sfpOnlyAttributesExchangeConfiguration)
        {
            if(string.IsNullOrEmpty(sfpOnlyAttributesExchangeConfiguration))
            {
                UpdateEnabledModes(driverOperations);
                return;
            }

            UpdateEnabledModes(sfpOnlyAttributesExchangeConfiguration);
        }

        /// <summary>
        /// Only modes whose enable attribute is currently true have their results cleared and their
        /// UI-only attributes reset.
        /// </summary>
        public void ResetUI(AttributeResetReason attributeResetReason)
        {
            _modes
                .Where(mode => EnableModeAttributes.Any(enabledMode => enabledMode.CurrentValue && enabledMode.Label == mode.Name))
                .ForEach(enabledMode =>
                {
                    enabledMode.ClearResults(true);
                    enabledMode.ResetUIOnlyAttributes(attributeResetReason);
                });
        }

        /// <summary>
        /// The driver drops every mode first, and then each built mode is invalidated so that it is
        /// configured again.
        /// </summary>
        public void InvalidateConfiguration(IDriverOperations driverOperations)
        {
            driverOperations.RemoveAllModes();
            _modes.ForEach(mode => mode.InvalidateConfiguration());
        }

        /// <summary>
        /// The data source goes back to Device with an empty path, and then only the default mode
        /// stays enabled.
        /// </summary>
        public void ResetToDefault()
        {
            ResetDataSource();
            EnableDefaultMode();
        }

        public InstrumentDataCaptureItem CollectDataItems(IDataItem parent)
        {
            return new InstrumentDataCaptureItem(CollectInstrumentDataItems(parent))
            {
                ModeCaptureItem = ActiveMode.CollectDataItems(parent),
            };
        }

        public override void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
            UpdateDevicePresenceForChannels(deviceListInformation);
        }

        public override void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
        }

        public override void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName)
        {
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through the interface. A reset happens
        /// only when the debug state is NotInDebug.
        /// </summary>
        void NationalInstruments.InstrumentFramework.IInstrumentMemento.OnMonitorModeChangeRequested()
        {
            if (MonitorModeUtility.GetInstrumentDebugState(MonitorMode.CurrentValue, DebugStatus.CurrentValue) == InstrumentDebugState.NotInDebug)
            {
                ResetToDefault();
            }
        }

        /// <summary>
        /// After the group changes, SetHasAttributeSourceChangedProperty signals that the attribute
        /// sources changed.
        /// </summary>
        public void AddRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection)
        {
            ActiveMode.AddRepeatedAttributeGroup(group, parentCollection);
            SetHasAttributeSourceChangedProperty();
        }

        public void RemoveRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection)
        {
            ActiveMode.RemoveRepeatedAttributeGroup(group, parentCollection);
            SetHasAttributeSourceChangedProperty();
        }

        public void ConfigureMonitorModeSettings(IDriverOperations driverOperations)
        {
            driverOperations.ConfigureForceAllTracesEnabled(_monitorModeSettings.ForceAllTracesEnabledAttribute.CurrentValue);
        }

        /// <summary>
        /// On import the order matters. Enable attributes and LoadedModes are set from the
        /// configuration first, then UI-only state is reset, and then modes are added, removed and
        /// configured from the same text. Channels are exchanged in both directions. The data
        /// source and its path are exchanged only while the analysis-from-file toggle is on.
        /// </summary>
        protected override void ExchangeMementoConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            if (export)
            {
                ExchangeSFPOnlyConfiguration(lexicon, container, export);
            }
            else
            {
                string sfpOnlyConfiguration = container.ToString();
                UpdateEnabledModes(sfpOnlyConfiguration);
                ResetUI(AttributeResetReason.Load);
                // The active mode becomes the first enabled attribute in supported-mode order, not
                // a mode recorded in the file. It is null when nothing is enabled.
                string activeModeName = EnableModeAttributes.FirstOrDefault(x => x.CurrentValue)?.Label;
                UpdateModeConfiguration(activeModeName, sfpOnlyConfiguration);
            }

            lexicon.ExchangeConfiguration(container, lexicon.Channels, Channels.Cast<Channel>().ToList(), export, ChannelQueueManager);
            if (FeatureToggles.IFRFSigAnFeatureToggles.IsAnalysisFromFileEnabled)
            {
                ConfigurationLexicon rFSigAnLexicon = (ConfigurationLexicon)lexicon;
                lexicon.ExchangeConfiguration(container, rFSigAnLexicon.DataSource, DataSourceAttribute, export);
                lexicon.ExchangeConfiguration(container, rFSigAnLexicon.DataSourceFilePath, DataSourceFilePath, export);
            }
        }

        /// <summary>
        /// Gathers the memento-level attributes kept in sync, including every enable attribute and
        /// those supplied by RevertConfiguration and MonitorModeSettings. Per-mode attributes are
        /// not included.
        /// </summary>
        protected override IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<NationalInstruments.InstrumentFramework.IAttribute> { RunMode, CanAcquire };
            attributes.AddRange(EnableModeAttributes);
            attributes.AddRange(RevertConfiguration.CollectSynchronizedAttributes());
            attributes.AddRange(_monitorModeSettings.CollectSynchronizedAttributes());
            attributes.Add(ForceAllTracesEnabledAttribute);
            attributes.Add(DataCapturePartitionAttribute);
            attributes.Add(PinSiteAwarePreferencesChanged);
            attributes.Add(DataSourceAttribute);
            attributes.Add(DataSourceFilePath);
            attributes.Add(_iqDataEnabledAttribute);
            return attributes;
        }

        /// <summary>
        /// Every channel shares this memento's device capabilities, name validator and instrument
        /// services. Specification supplies the source, product identifier and device presence.
        /// </summary>
        protected override IChannel CreateChannel(string name, string alias, int channelIndex, IChannelCollection channelCollection, IChannelSpecification specification)
        {
            return new Channel(
                new HardwareChannelConstructorParameters<IDeviceCapabilities>(
                    name,
                    alias,
                    specification.Source,
                    channelIndex,
                    channelCollection,
                    NameValidator,
                    specification.ProductIdentifier,
                    specification.DevicePresence,
                    _deviceCapabilities,
                    InstrumentServices));
        }

        protected override void UpdateAttributeAccessInternal(bool initialize)
        {
            // Mode access is refreshed only when monitor mode differs from the value last applied.
            // Repeated calls with the same value do nothing.
            if (_previousMonitorMode != MonitorMode.CurrentValue)
            {
                _previousMonitorMode = MonitorMode.CurrentValue;
                _modes.ForEach(mode => mode.UpdateAttributeAccessForMonitorMode(MonitorMode.CurrentValue));
            }
        }

        /// <summary>
        /// The primary device's capabilities are wrapped in a CompositeDeviceCapabilities together
        /// with the device manager. The cast throws InvalidCastException if the manager returns
        /// another capabilities type.
        /// </summary>
        private static IDeviceCapabilities CreateDeviceCapabilities(IDeviceManager deviceManager, IEnumerable<IDeviceInformation> devices)
        {
            IDeviceCapabilities primaryCapabilities = (IDeviceCapabilities)deviceManager.GetDeviceCapabilities(devices.First().DeviceIdentifier);
            return new CompositeDeviceCapabilities(deviceManager, primaryCapabilities);
        }

        /// <summary>
        /// A log entry is written when the data source itself is changed to File. The driver is
        /// asked to analyze the file only when the path changed while File is selected. The result
        /// of that attempt is passed twice to UpdateFilePathInformationAttribute.
        /// </summary>
        private void ConfigureDataSource(IDriverOperations driverOperations, IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> changedAttributes)
        {
            if (changedAttributes.Contains(DataSourceAttribute) && DataSourceAttribute.CurrentValue == DataSource.File)
            {
                RFSigAnCeipLogger.LogAnalysisFromFileSelected();
            }

            if (changedAttributes.Contains(DataSourceFilePath) && DataSourceAttribute.CurrentValue == DataSource.File)
            {
                bool getInformationSuccess = driverOperations.TryAnalyzeFromFile(DataSourceFilePath.CurrentValue);
                DataSourceFilePath.UpdateFilePathInformationAttribute(getInformationSuccess, getInformationSuccess);
            }
        }

        private IEnumAttribute<RunMode> CreateRunModeAttribute()
        {
            // Each RunMode value is mapped to its own name, and Running is the initial value.
            var runModeOptions = ((RunMode[])Enum.GetValues(typeof(RunMode))).ToDictionary(x => x, x => x.ToString());
            return AttributeFactory.CreateEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.PreferencesChanged, new HelpSource(), runModeOptions, NationalInstruments.InstrumentFramework.RFSigAn.Internal.RunMode.Running, false);
        }

        /// <summary>
        /// One attribute is created per supported mode, in the order of SupportedModes. Only the
        /// default mode's attribute starts as true.
        /// </summary>
        private IEnumerable<EnableModeAttribute> CreateEnableModesAttributes(IEnumerable<string> supportedModes)
        {
            List<EnableModeAttribute> enableModes = new List<EnableModeAttribute>();
            foreach (string mode in supportedModes)
            {
                var enableModeAttribute = new EnableModeAttribute(_modeManager, mode, mode.Equals(_driverPluginModeManager.DefaultMode));
                enableModes.Add(enableModeAttribute);
            }

            return enableModes;
        }

        /// <summary>
        /// Disabled modes always lose the LockedDuringAcquisition modifier. Enabled modes keep it
        /// only when exactly one is enabled. Example: with only A enabled, A is locked during
        /// acquisition, and after B is also enabled both are unlocked.
        /// </summary>
        private void UpdateEnabledModesAccessFlag()
        {
            var enabledModeAttributes = EnableModeAttributes.Where(x => x.CurrentValue);
            EnableModeAttributes.Where(x => !x.CurrentValue).ForEach(x => x.RemoveAccessModifier(AttributeAccessModifier.LockedDuringAcquisition));

            if (enabledModeAttributes.Count() > 1)
            {
                enabledModeAttributes.ForEach(x => x.RemoveAccessModifier(AttributeAccessModifier.LockedDuringAcquisition));
            }
            else
            {
                enabledModeAttributes.ForEach(x => x.AddAccessModifier(AttributeAccessModifier.LockedDuringAcquisition));
            }
        }

        /// <summary>
        /// Every entry in ModeGroup counts as enabled, whatever its LoadedInDriver flag. A
        /// configuration without ModeGroup yields an empty list, and invalid JSON makes Parse
        /// throw.
        /// </summary>
        private IEnumerable<string> GetEnabledModesFromSfpOnlyAttributes(string sfpOnlyAttributesExchangeConfiguration)
        {
            var lexicon = new ConfigurationLexicon();
            JObject configurationContainer = JObject.Parse(sfpOnlyAttributesExchangeConfiguration);

            List<string> activeModes = new List<string>();
            if (!configurationContainer.IsPropertyPresent(lexicon.ModeGroup))
            {
                return activeModes;
            }

            foreach (var mode in configurationContainer[lexicon.ModeGroup])
            {
                string activeModeName = ((JObject)mode)[lexicon.Mode].ToString();
                activeModes.Add(activeModeName);
            }

            return activeModes;
        }

        /// <summary>
        /// Returns the first ModeGroup entry whose Mode equals activeModeName, as an object inside
        /// the parsed tree. It returns a new empty object when ModeGroup is missing or no entry
        /// matches.
        /// </summary>
        private JObject GetModeJObject(string sfpOnlyAttributesExchangeConfiguration, string activeModeName)
        {
            var lexicon = new ConfigurationLexicon();
            JObject configurationContainer = JObject.Parse(sfpOnlyAttributesExchangeConfiguration);

            JObject currentModeJObject = new JObject();
            if (!configurationContainer.IsPropertyPresent(lexicon.ModeGroup))
            {
                return currentModeJObject;
            }

            foreach (JObject mode in configurationContainer[lexicon.ModeGroup])
            {
                string entryModeName = mode[lexicon.Mode].ToString();
                if (activeModeName == entryModeName)
                {
                    currentModeJObject = mode;
                    break;
                }
            }

            return currentModeJObject;
        }

        /// <summary>
        /// ForceCurrentValue leaves only the default mode's attribute true. An existing default
        /// mode is removed and added back with an empty configuration, so its earlier settings are
        /// dropped.
        /// </summary>
        private void EnableDefaultMode()
        {
            foreach (var enableModeAttribute in EnableModeAttributes)
            {
                enableModeAttribute.ForceCurrentValue(enableModeAttribute.Label == _driverPluginModeManager.DefaultMode);
            }

            var defaultMode = _modes.FirstOrDefault(mode => mode.Name == _driverPluginModeManager.DefaultMode);
            if (defaultMode != null)
            {
                defaultMode.MarkForDelete();
                _modeManager.RemoveMode(_driverPluginModeManager.DefaultMode);
                _modeManager.AddMode(_driverPluginModeManager.DefaultMode, string.Empty);
            }

            // Clearing LoadedModes marks every mode as not loaded, so the next configure sends SFP
            // defaults again. UpdateModeConfiguration then removes the other modes and activates
            // the default.
            LoadedModes = new List<string>();
            UpdateModeConfiguration(_driverPluginModeManager.DefaultMode);
        }

        private TabularDataItem CollectInstrumentDataItems(IDataItem parent)
        {
            // The rows are file version, the active mode's version, the date, the time, model and
            // serial number, plus the pin map path while a pin map is active. The date and the
            // time come from two separate DateTime.Now reads.
            var instrumentProperties = new TabularDataItem(string.Empty, parent);
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.FileVersion, DataCaptureFileVersion));
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.RFmxVersion, ActiveMode.RFmxVersion));
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.Date, DateTime.Now.ToShortDateString()));
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.Time, DateTime.Now.ToLongTimeString()));
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.InstrumentModel, _deviceCapabilities.ProductName));
            instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.SerialNumber, _deviceCapabilities.SerialNumber));
            if (PinMapService.IsActive)
            {
                instrumentProperties.TabularData.Add(new TabularDataItemRow(Strings.PinMapFilePath, PinMapService.FullFilePath));
            }

            return instrumentProperties;
        }

        /// <summary>
        /// Adding and then removing a throwaway source leaves the set of sources unchanged.
        /// </summary>
        private void SetHasAttributeSourceChangedProperty()
        {
            // Force a method to be invoked that forces HasAttributeSourceChanged property to be raised.
            DummyAttributeSource dummySource = new DummyAttributeSource();
            AddAttributeSource(dummySource);
            RemoveAttributeSource(dummySource);
        }

        /// <summary>
        /// True when either data-source attribute is among the changed attributes.
        /// </summary>
        private bool ShouldClearWarnings(IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> changedAttributes)
        {
            NationalInstruments.InstrumentFramework.IAttribute[] attributesThatShouldClearWarnings = new NationalInstruments.InstrumentFramework.IAttribute[] { DataSourceAttribute, DataSourceFilePath };
            return changedAttributes.Intersect(attributesThatShouldClearWarnings).Any();
        }

        private void ResetDataSource()
        {
            DataSourceAttribute.CurrentValue = DataSource.Device;
            DataSourceFilePath.CurrentValue = string.Empty;
        }

        /// <summary>
        /// Starts as true and is persisted under ForceAllTracesEnabledPreferenceKey.
        /// </summary>
        private IBooleanAttribute CreateForceAllTracesEnabledAttribute()
        {
            return AttributeFactory.CreatePersistentBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.UserRequest,
                new HelpSource(),
                true,
                ForceAllTracesEnabledPreferenceKey);
        }

        /// <summary>
        /// Offers the three partitions in _dataCapturePartitionOptions, and OneFilePerMeasurement
        /// is the initial value.
        /// </summary>
        private static IEnumAttribute<DataCapturePartition> CreateDataCapturePartitionAttribute()
        {
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.UserRequest,
                new HelpSource(),
                _dataCapturePartitionOptions,
                DataCapturePartition.OneFilePerMeasurement,
                false);
        }

        private IBooleanAttribute CreatePinSiteAwarePreferencesChangedAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.PreferencesChanged,
                new HelpSource(),
                false);
        }

        /// <summary>
        /// Every DataSource value is offered, and Device is the initial value.
        /// </summary>
        private static IEnumAttribute<DataSource> CreateDataSourceAttribute()
        {
            IEnumerable<DataSource> dataSourceOptions = Enum.GetValues(typeof(DataSource)).Cast<DataSource>();
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.PreferencesChanged,
                new HelpSource(),
                EnumAttribute<DataSource>.ConvertEnumStringsToInformationPairs(dataSourceOptions),
                DataSource.Device,
                false);
        }

        private static IFilePathAttribute CreateDataSourceFilePathAttribute()
        {
            return new FilePathAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.PreferencesChanged,
                new HelpSource(),
                string.Empty);
        }

        /// <summary>
        /// Starts as false and is persisted under CaptureRawIQDataEnabledPreferenceKey. It is
        /// shared with every Mode created by HandleModeAdded.
        /// </summary>
        private static IBooleanAttribute CreateIQDataEnabledAttribute()
        {
            return AttributeFactory.CreatePersistentBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.PreferencesChanged,
                new HelpSource(),
                false,
                CaptureRawIQDataEnabledPreferenceKey);
        }

        /// <summary>
        /// Built from the capabilities' custom bitfile folder name and its model name for
        /// simulation.
        /// </summary>
        private static RF.Attributes.BitfileAttribute CreateCustomBitfileAttribute(IDeviceCapabilities deviceCapabilities)
        {
            var bitfileFolder = deviceCapabilities.CustomBitfilesFolderName;
            var bitfileModel = deviceCapabilities.ModelNameForSimulation;
            return new RF.Attributes.BitfileAttribute(bitfileFolder, bitfileModel);
        }

        /// <summary>
        /// A session that has a list but no signal is rejected with an exception. LoadedModes is
        /// then set from the session, and an exception that lists the supported modes is thrown if
        /// none of the loaded modes is supported. Example: if the session has A and X loaded and
        /// only A is supported, A becomes loaded and is the only enabled mode.
        /// </summary>
        private void UpdateEnabledModes(IDriverOperations driverOperations)
        {
            ISessionConfiguration sessionConfiguration = driverOperations.GetSessionConfiguration();
            if (!sessionConfiguration.SignalExists && sessionConfiguration.ListExists)
            {
                throw new System.Exception(Strings.ListConfigurationNotSupportedMessage);
            }

            LoadedModes = driverOperations.GetLoadedModesInSession();
            var supportedLoadedModes = LoadedModes.Where(mode => SupportedModes.Contains(mode));
            if (!supportedLoadedModes.Any())
            {
                string supportedModes = string.Join(",", SupportedModes);
                throw new System.Exception(Strings.OnlyUnsupportedModesLoadedMessage + " " + supportedModes);
            }

            UpdateEnabledModeAttributes(supportedLoadedModes);
        }

        /// <summary>
        /// An empty configuration disables every enable attribute and leaves LoadedModes as it was.
        /// Otherwise, enabled modes are the listed modes that are also supported. Loaded modes come
        /// from the LoadedInDriver flags when every entry has one, and otherwise every listed mode
        /// counts as loaded.
        /// </summary>
        private void UpdateEnabledModes(string sfpOnlyAttributesExchangeConfiguration)
        {
            IEnumerable<string> activeModes = Enumerable.Empty<string>();
            if (sfpOnlyAttributesExchangeConfiguration != string.Empty)
            {
                IEnumerable<string> enabledModes = GetEnabledModesFromSfpOnlyAttributes(sfpOnlyAttributesExchangeConfiguration);
                activeModes = enabledModes.Intersect(SupportedModes).ToArray();
                if (TryGetLoadedModesFromSfpOnlyAttributes(sfpOnlyAttributesExchangeConfiguration, out IList<string> loadedModes))
                {
                    LoadedModes = loadedModes;
                }
                else
                {
                    LoadedModes = enabledModes;
                }
            }

            UpdateEnabledModeAttributes(activeModes);
        }

        /// <summary>
        /// Sets each attribute to whether its label is in enabledModes, so modes that are not
        /// listed are switched off.
        /// </summary>
        private void UpdateEnabledModeAttributes(IEnumerable<string> enabledModes)
        {
            foreach (var mode in EnableModeAttributes)
            {
                if (enabledModes.Contains(mode.Label))
                {
                    mode.CurrentValue = true;
                }
                else
                {
                    mode.CurrentValue = false;
                }
            }
        }

        /// <summary>
        /// Returns false when ModeGroup is missing or any entry lacks LoadedInDriver. In that case
        /// the caller falls back to treating every listed mode as loaded, and modes collected
        /// before the false return are discarded.
        /// </summary>
        private bool TryGetLoadedModesFromSfpOnlyAttributes(string sfpOnlyAttributesExchangeConfiguration, out IList<string> loadedModes)
        {
            var lexicon = new ConfigurationLexicon();
            JObject configurationContainer = JObject.Parse(sfpOnlyAttributesExchangeConfiguration);
            loadedModes = new List<string>();
            if (!configurationContainer.IsPropertyPresent(lexicon.ModeGroup))
            {
                return false;
            }

            foreach (JObject mode in configurationContainer[lexicon.ModeGroup])
            {
                string activeModeName = mode[lexicon.Mode].ToString();
                if (!mode.IsPropertyPresent(lexicon.LoadedInDriver))
                {
                    return false;
                }

                if ((bool)mode[lexicon.LoadedInDriver])
                {
                    loadedModes.Add(activeModeName);
                }
            }

            return true;
        }

        /// <summary>
        /// Channel names use this fixed format, while aliases use the resource string returned by
        /// ChannelAliasFormat.
        /// </summary>
        private const string UnlocalizedChannelNameFormat = "RFSigAn {0}";
        private const RunMode DefaultRunMode = NationalInstruments.InstrumentFramework.RFSigAn.Internal.RunMode.Running;

        private const string DataCaptureFileVersion = "0.1";

        /// <summary>
        /// Maps each partition to its display string, in the order offered by the
        /// DataCapturePartition attribute.
        /// </summary>
        private static readonly IDictionary<DataCapturePartition, string> _dataCapturePartitionOptions = new Dictionary<DataCapturePartition, string>()
        {
            { DataCapturePartition.OneFile, Strings.OneFile },
            { DataCapturePartition.OneFilePerMeasurement, Strings.OneFilePerMeasurement },
            { DataCapturePartition.OneFilePerTrace, Strings.OneFilePerTrace },
        };

        // Preference key name for the ForceAllTracesEnabled attribute
        private const string ForceAllTracesEnabledPreferenceKey = "RFmxForceAllTracesEnabled";

        private const string CaptureRawIQDataEnabledPreferenceKey = "NationalInstruments.InstrumentFramework.RFSigAn.CaptureRawIQDataEnabled";

        private const IMode NullMode = null;

        private readonly IDeviceCapabilities _deviceCapabilities;
        /// <summary>
        /// Created from the device capabilities, it supplies the supported modes, the default mode
        /// and the display names.
        /// </summary>
        private readonly NationalInstruments.InstrumentFramework.RFSigAn.IModeManager _driverPluginModeManager;
        /// <summary>
        /// Passed in by the caller, it receives requests to add, remove or change modes, and it
        /// provides the lock held while a new mode initializes.
        /// </summary>
        private readonly IModeManager _modeManager;
        private readonly IRepeatedAttributeSourceManager _repeatedAttributeSourceManager;

        /// <summary>
        /// Built modes in the order they were added, and the first one is the fallback when the
        /// active mode is removed.
        /// </summary>
        private readonly List<IMode> _modes = new List<IMode>();

        /// <summary>
        /// The monitor mode last applied to the modes' attribute access, compared in
        /// UpdateAttributeAccessInternal.
        /// </summary>
        private NationalInstruments.InstrumentFramework.Converters.MonitorMode _previousMonitorMode;
        private IMode _activeMode;
        private readonly MonitorModeSettings _monitorModeSettings;

        private readonly IBooleanAttribute _iqDataEnabledAttribute;
    }
}
