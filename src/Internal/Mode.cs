/*
 * Holds one analyzer mode that a driver plugin mode manager builds: the constructor asks it for
 * the mode's attributes, repeated-attribute collections, marker collection, measurements and
 * settings panel, and then indexes every attribute by tag. Callers use InitializeMode after
 * construction, then Configure to push changed read-write attributes to the driver, Query or
 * QueryUnvalidated to read values back, and UpdateResults to fetch results from enabled
 * measurements. A boolean "configurations invalidated" attribute links these steps: Configure sets
 * it when an invalidating attribute changes, and the query paths use it to decide whether to clear
 * results and do a full read, then set it back to false. A pending-delete flag makes CheckState
 * only mark attributes clean and turns the monitor-mode updates into no-ops.
 * InitializeSettingsPanelViewModelCreator must run before the settings panel builder methods, and
 * the mode also exports and imports per-measurement configuration as JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal {
    internal sealed class Mode : IMode, IConfigurationExchange, IAttributeSource {
        private readonly IEnumerable<IMeasurement> _measurements = new List<IMeasurement>();
        private readonly string _modeName;
        private readonly string _modeDisplayName;
        private readonly string _shortDisplayName;
        private readonly IRepeatedAttributeSourceManager _repeatedAttributeSourceManager;
        private readonly RFSigAn.IModeManager _driverPluginModeManager;
        private readonly IEnumerable<IDriverAttribute> _attributes;
        /// <summary>
        /// Tags, not attribute objects, naming which mode attributes go into the data-capture
        /// configuration item.
        /// </summary>
        private readonly IEnumerable<String> _attributesForDataCaptureConfiguration;
        /// <summary>
        /// Mode-level collections only; collections owned by measurements are reached through each
        /// measurement.
        /// </summary>
        private readonly IEnumerable<IRepeatedAttributesCollection> _attributeCollections;
        /// <summary>
        /// Keyed by Tag over the mode attributes plus every measurement's attributes; ToDictionary
        /// throws if two of them share a tag.
        /// </summary>
        private readonly Dictionary<string, IDriverAttribute> _attributeDictionary;
        /// <summary>
        /// Keyed by each collection's IndexAttribute tag, covering mode collections and measurement
        /// collections.
        /// </summary>
        private readonly Dictionary<string, IRepeatedAttributesCollection> _attributeCollectionDictionary;
        private readonly IModeSettingsPanel _settingsPanel;
        private readonly IMarkerCollection _markerCollection;
        /// <summary>
        /// Makes the first Query or QueryUnvalidated run CheckState once before any driver reads.
        /// </summary>
        private bool _isFirstTimeQuery = true;
        /// <summary>
        /// Stays null until InitializeSettingsPanelViewModelCreator runs; the panel builder methods
        /// dereference it without a check.
        /// </summary>
        private ISettingsPanelViewModelCreator _settingsPanelViewModelCreator;
        /// <summary>
        /// Set by MarkForDelete and cleared again by InitializeMode.
        /// </summary>
        private bool _isPendingDelete;
        /// <summary>
        /// Stays true once set and is reset to false only at the end of a full Query or
        /// QueryUnvalidated.
        /// </summary>
        private readonly IBooleanAttribute _configurationsInvalidatedAttribute;
        /// <summary>
        /// Cached list rebuilt by UpdateAttributesCausingLayoutChange; null until InitializeMode
        /// has called it.
        /// </summary>
        private IEnumerable<IAttribute> _attributesCausingLayoutChange;
        /// <summary>
        /// Flat list of every collection, including nested child collections, kept in step by
        /// AddRepeatedAttributeGroup and RemoveRepeatedAttributeGroup.
        /// </summary>
        private List<IRepeatedAttributesCollection> _allAttributeCollections;
        /// <summary>
        /// Read-only driver version string; it stays empty until QueryDriverVersion fills it during
        /// the first query.
        /// </summary>
        private readonly IStringAttribute _driverVersion;
        private readonly IPinMapService _pinMapService;

        /// <summary>
        /// Construction order matters: collections are built from _attributes, measurements need
        /// the marker collection, the dictionaries need the measurements, and the JSON import needs
        /// the dictionaries. The deviceCapabilities argument is not read here.
        /// </summary>
        public Mode(string modeName, RFSigAn.IModeManager driverPluginModeManager, IRepeatedAttributeSourceManager repeatedAttributeSourceManager, IDeviceCapabilities deviceCapabilities,
            AttributeCreationInfo attributeCreationInfo, IBooleanAttribute iqDataEnabledAttribute, string sfpOnlyAttributesExchangeConfiguration = "") {
            _modeName = modeName;
            _driverPluginModeManager = driverPluginModeManager;
            _repeatedAttributeSourceManager = repeatedAttributeSourceManager;
            _modeDisplayName = _driverPluginModeManager.GetModeDisplayName(_modeName);
            _shortDisplayName = _driverPluginModeManager.GetModeShortDisplayName(_modeName);
            IsImportGenerationConfigurationFileSupported = _driverPluginModeManager.IsImportGenerationConfigurationFileSupported(modeName);
            var isCaptureRawIQDataSupported = _driverPluginModeManager.IsCaptureRawIQDataSupported(modeName);
            // The IQ data manager receives the enable attribute and whether this mode can capture
            // raw IQ data at all.
            IQDataManager = new IQDataManager(iqDataEnabledAttribute, isCaptureRawIQDataSupported);
            _configurationsInvalidatedAttribute = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.MarkControlDirtyByHardware, new HelpSource(), true);
            _driverVersion = AttributeFactory.CreateStringAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.OnlyMarkItemCleanByDriver, new HelpSource(), string.Empty);
            _pinMapService = attributeCreationInfo.PinMapService;

            _attributes = _driverPluginModeManager.CreateModeAttributes(modeName, attributeCreationInfo);
            var selectPortAttributeTag = _driverPluginModeManager.GetSelectedPortAttributeTag(modeName);
            // First throws if no mode attribute carries the selected-port tag; the as-cast yields
            // null if that attribute is not an IEnumAttribute<Port>.
            SelectedPortAttribute = _attributes.First(x => x.Tag.Equals(selectPortAttributeTag)) as IEnumAttribute<Port>;

            _attributeCollections = _driverPluginModeManager.CreateModeRepeatedAttributesCollections(modeName, _attributes);
            _markerCollection = _driverPluginModeManager.CreateModeMarkerCollection(modeName);
            _attributesForDataCaptureConfiguration = _driverPluginModeManager.GetDataCaptureConfigurationAttributesTag(modeName);
            // _measurements is still the empty initial list at this point, so the attribute set
            // handed to the measurements covers only mode attributes, mode collections and
            // markers.
            _measurements = _driverPluginModeManager.CreateMeasurements(modeName, GetAllDriverAttributes(), _markerCollection, attributeCreationInfo);
            _settingsPanel = _driverPluginModeManager.CreateModeSettingsPanel(modeName);

            var allAttributes = new List<IDriverAttribute>(_attributes);
            foreach (var measurement in _measurements) {
                allAttributes.AddRange(measurement.Attributes);
            }

            // Throws ArgumentException on a duplicate tag, for example a measurement attribute
            // that reuses a mode attribute's tag.
            _attributeDictionary = allAttributes.ToDictionary(x => x.Tag, x => x);
            var allAttributeCollections = new List<IRepeatedAttributesCollection>(_attributeCollections);
            foreach (var measurement in _measurements) {
                allAttributeCollections.AddRange(measurement.AttributeCollections);
            }

            // Must follow the assignment of _markerCollection, _attributeCollections and
            // _measurements, because the list is built from all three.
            InitializeAllAttributeCollectionsList();

            _attributeCollectionDictionary = allAttributeCollections.ToDictionary(x => x.IndexAttribute.Tag, x => x);

            // The default empty string skips the import. Any other value must parse as a JSON
            // object or JObject.Parse throws.
            if (sfpOnlyAttributesExchangeConfiguration != string.Empty) {
                var configurationLexicon = new ConfigurationLexicon();
                // Import direction (export false). It only applies if the object has the
                // measurement-group property, because ExchangeConfiguration returns early
                // otherwise.
                ExchangeConfiguration(configurationLexicon, JObject.Parse(sfpOnlyAttributesExchangeConfiguration), false);
            }

            // Built last so it receives the final measurement list.
            LayoutManager = new LayoutManager(_measurements);
        }

        public ILayoutManager LayoutManager { get; }

        public IIQDataManager IQDataManager { get; }

        public string Name => _modeName;

        public string DisplayName => _modeDisplayName;

        public string ShortDisplayName => _shortDisplayName;

        public bool IsImportGenerationConfigurationFileSupported { get; }

        public IEnumerable<IMeasurement> Measurements => _measurements;

        /// <summary>
        /// Deferred query: it re-reads each measurement's Enabled on every enumeration, so callers
        /// see the current state, not a snapshot.
        /// </summary>
        public IEnumerable<IMeasurement> EnabledMeasurements => _measurements.Where(x => x.Enabled);

        /// <summary>
        /// Builds a new list on every get, concatenating each measurement's traces in measurement
        /// order.
        /// </summary>
        public IEnumerable<ITrace> Traces {
            get {
                var traces = new List<ITrace>();

                foreach (var measurement in _measurements) {
                    traces.AddRange(measurement.Traces);
                }

                return traces;
            }
        }

        public IMarkerCollection MarkerCollection => _markerCollection;

        /// <summary>
        /// Empty string until the first Query or QueryUnvalidated has read the driver version.
        /// </summary>
        public string RFmxVersion => _driverVersion.CurrentValue;

        public IEnumerable<IRepeatedAttributesCollection> AllAttributeCollections => _allAttributeCollections;

        public IEnumAttribute<Port> SelectedPortAttribute { get; }

        private string ModeSettingsString => _settingsPanel.ModeName + " Settings";

        /// <summary>
        /// Clearing the pending-delete flag first lets CheckState and the monitor-mode updates do
        /// real work again. Marking every synchronized attribute clean after layout makes the
        /// starting values not count as pending changes, and the layout-change cache is built last.
        /// </summary>
        public void InitializeMode(
            IDeviceCapabilities deviceCapabilities,
            MonitorMode monitorMode) {
            _isPendingDelete = false;            
            CheckState(deviceCapabilities);
            UpdateAttributeAccessForMonitorMode(monitorMode);
            UpdateAttributeAvailabilityForMonitorMode(monitorMode);
            LayoutManager.PerformLayout();
            CollectSynchronizedAttributes().ForEach(attribute => attribute.MarkClean());
            UpdateAttributesCausingLayoutChange();
        }

        /// <summary>
        /// Enabled-measurement conflicts are resolved first, so disabling writes reach the driver
        /// before the changed values. The filtered sequence is lazy and is re-evaluated at each use
        /// below.
        /// </summary>
        public void Configure(IDriverOperations driverOperations,
            IDeviceCapabilities deviceCapabilities,
            IEnumerable<IAttribute> changedAttributes) {
            var driverAttributesThatNeedsToBeConfigured = changedAttributes
                .Where(attribute => attribute.Access == AttributeAccess.ReadWrite)
                .OfType<IDriverAttribute>();

            CheckEnabledMeasurements(driverOperations, driverAttributesThatNeedsToBeConfigured);

            // Warnings are cleared only when at least one read-write driver attribute will
            // actually be written.
            if (driverAttributesThatNeedsToBeConfigured.Any()) {
                driverOperations.ClearWarnings();
            }

            // While configuration is invalidated, the selected port is not written. For example,
            // with changed port and frequency attributes, only frequency is configured.
            // InvalidateConfiguration also resets the port to its default.
            if (_configurationsInvalidatedAttribute.CurrentValue) {
                driverAttributesThatNeedsToBeConfigured =
                driverAttributesThatNeedsToBeConfigured.Where(attribute => attribute.Tag != SelectedPortAttribute.Tag) ;
            }

            foreach (var attribute in driverAttributesThatNeedsToBeConfigured) {
                attribute.Configure(driverOperations);
            }

            // OR-assignment: a change to any invalidating attribute sets the flag, and nothing
            // here can clear it.
            _configurationsInvalidatedAttribute.CurrentValue |=
                GetAttributesInvalidatingConfiguration().Intersect(changedAttributes).Any();

            // Dependent reconfiguration runs only while configuration is still valid. Each part
            // gets the full driver attribute set plus the changed driver attributes so it can
            // decide what to re-send.
            if (!_configurationsInvalidatedAttribute.CurrentValue) {
                var changedDriverAttributes = changedAttributes
                    .Where(attribute => attribute is IDriverAttribute)
                    .Select(driverAttribute => driverAttribute as IDriverAttribute);
                var allDriverAttributes = GetAllDriverAttributes();
                foreach (var collection in _attributeCollections) {
                    collection.CheckForConfigure(allDriverAttributes, _repeatedAttributeSourceManager, changedDriverAttributes, deviceCapabilities, driverOperations);
                }

                foreach (var attribute in _attributes) {
                    attribute.CheckForConfigure(allDriverAttributes, changedDriverAttributes, deviceCapabilities, driverOperations);
                }

                _markerCollection.CheckForConfigure(allDriverAttributes, _repeatedAttributeSourceManager, changedDriverAttributes, deviceCapabilities, driverOperations);

                foreach (var measurement in _measurements) {
                    measurement.CheckForConfigure(driverOperations, deviceCapabilities, _repeatedAttributeSourceManager, allDriverAttributes, changedDriverAttributes);
                }
            }

            // Re-evaluates state after the writes so availability and access reflect the new
            // values.
            CheckState(deviceCapabilities);
        }

        /// <summary>
        /// Applies the mode's own preset defaults. It resets UI-only attributes with the Preset
        /// reason, then for every attribute the manager says overrides the driver default, it
        /// resets the value locally and writes it to the driver.
        /// </summary>
        public void ConfigureSFPDefaults(IDriverOperations driverOperations) {

            driverOperations.ClearWarnings();

            ResetUIOnlyAttributes(AttributeResetReason.Preset);

            var attributesToConfigure = _driverPluginModeManager.GetAttributesThatOverrideDriverDefault(Name, _attributeDictionary, _attributeCollectionDictionary);
            foreach (var attribute in attributesToConfigure) {
                attribute.ResetValueToDefault();
                attribute.Configure(driverOperations);
            }

            // Same reset-and-write for override attributes inside mode-level collections and then
            // inside each measurement's collections.
            foreach (var collection in _attributeCollections) {
                collection.GetAttributesThatOverrideDriverDefault().ForEach(attribute => {
                    attribute.ResetValueToDefault();
                    attribute.Configure(driverOperations);
                });
            }

            foreach (var measurement in _measurements) {
                foreach (var collection in measurement.AttributeCollections) {
                    collection.GetAttributesThatOverrideDriverDefault().ForEach(attribute => {
                        attribute.ResetValueToDefault();
                        attribute.Configure(driverOperations);
                    });
                }
            }
        }

        public void Query(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities) {
            Query(driverOperations, deviceCapabilities, _measurements);
        }

        /// <summary>
        /// With the filter on, the named measurement becomes the only enabled one and only it is
        /// queried. If no measurement has that name, all are disabled and only mode-level parts are
        /// read.
        /// </summary>
        public void QueryForMonitorMode(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IMonitorModeFilter monitorModeFilter) {
            if (!monitorModeFilter.MeasurementFilterEnabled) {
                Query(driverOperations, deviceCapabilities);
                return;
            }
            ApplyMonitorModeMeasurementFilter(monitorModeFilter);
            Query(driverOperations, deviceCapabilities, _measurements.Where(measurement => measurement.Name == monitorModeFilter.MeasurementFilterValue));
        }

        public void QueryUnvalidated(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities) {
            QueryUnvalidated(driverOperations, deviceCapabilities, _measurements);
        }

        public void QueryUnvalidatedForMonitorMode(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IMonitorModeFilter monitorModeFilter) {
            if (!monitorModeFilter.MeasurementFilterEnabled) {
                QueryUnvalidated(driverOperations, deviceCapabilities);
                return;
            }
            ApplyMonitorModeMeasurementFilter(monitorModeFilter);
            QueryUnvalidated(driverOperations, deviceCapabilities, _measurements.Where(measurement => measurement.Name == monitorModeFilter.MeasurementFilterValue));
        }

        /// <summary>
        /// The boolean passed in says whether the monitor mode is RFSignalAnalyzer, and the helper
        /// adds or removes the MonitorMode availability modifier on every synchronized attribute
        /// accordingly.
        /// </summary>
        public void UpdateAttributeAvailabilityForMonitorMode(MonitorMode monitorMode) {
            if (_isPendingDelete) {
                return;
            }
            AttributeInternalUtility.AddOrRemoveAvailabilityModifiers(Enumerable.Where(CollectSynchronizedAttributes(), attribute => attribute is IAttribute), AvailabilityModifierFlags.MonitorMode, monitorMode == MonitorMode.RFSignalAnalyzer);
        }

        public void UpdateAttributeAccessForMonitorMode(MonitorMode monitorMode) {
            if (_isPendingDelete) {
                return;
            }

            // Same pattern for the Behavior access modifier. Marker availability is refreshed
            // afterwards because it depends on the updated access.
            AttributeInternalUtility.AddOrRemoveAccessModifiers(CollectSynchronizedAttributes(), AttributeAccessModifier.Behavior, monitorMode == MonitorMode.RFSignalAnalyzer);
            _markerCollection.UpdateMarkersAvailableAttribute();
        }

        /// <summary>
        /// Only enabled measurements fetch results. The marker state is re-checked before marker
        /// results are queried so markers on measurements that just changed are evaluated
        /// correctly.
        /// </summary>
        public void UpdateResults(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities) { 
            var allDriverAttributes = GetAllDriverAttributes();
            foreach (var measurement in EnabledMeasurements) {
                measurement.UpdateResults(driverOperations, deviceCapabilities, allDriverAttributes, _repeatedAttributeSourceManager);
            }
            _markerCollection.CheckState(allDriverAttributes, _repeatedAttributeSourceManager, deviceCapabilities);
            _markerCollection.QueryResults(driverOperations);
        }

        public void UpdateRawIQResults(IDriverOperations driverOperations) {
            IQDataManager.UpdateResults(driverOperations);
        }

        /// <summary>
        /// Returns an empty sequence until the settings panel creator has been initialized.
        /// </summary>
        public IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources() {
            return _settingsPanelViewModelCreator != null ? _settingsPanelViewModelCreator.CollectAuxiliaryTierTwoCommandSources() : Enumerable.Empty<InstrumentPanelsAuxiliaryTierTwoCommandSource>();
        }

        /// <summary>
        /// Each enabled measurement is cast to IMeasurementDataCapture, so a measurement without
        /// that interface throws InvalidCastException. ToArray fixes the set at call time.
        /// </summary>
        public ModeDataCaptureItem CollectDataItems(IDataItem parent) {
            var configurationItem = DataCaptureConfigurationUtility.CollectConfigurationDataItem(parent, _attributesForDataCaptureConfiguration, _attributes);
            var measurementItems = EnabledMeasurements.Select(x => ((IMeasurementDataCapture)x).CollectDataItems(_attributes, parent)).ToArray();
            return new ModeDataCaptureItem(this, configurationItem, measurementItems);
        }

        public void InitializeSettingsPanelViewModelCreator() {
            // The single-measurement flag is passed by value, so later enable changes are not
            // reflected until this method runs again.
            _settingsPanelViewModelCreator = SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(_settingsPanel, IsOnlySingleMeasurementEnabled(), _pinMapService);
        }

        public void CreateModeSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder,
            IDeviceCapabilities deviceCapabilities, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder) {
            // Requires InitializeSettingsPanelViewModelCreator to have run; otherwise
            // _settingsPanelViewModelCreator is null and this throws.
            _settingsPanelViewModelCreator.CreateModeSettingsPanelViewModelAttributes(builder,
                tierOneSettingsPanelBuilder, deviceCapabilities, _attributeDictionary,
                _attributeCollectionDictionary, _measurements, SelectedPortAttribute);
        }

        public void CreateSettingsPanelSignalSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder) {
            _settingsPanelViewModelCreator.CreateSettingsPanelSignalSection(builder, tierOneSettingsPanelBuilder, _attributeDictionary);
        }

        public SettingsPanelInstrumentSectionInformation GetSettingsPanelInstrumentSectionInformation(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder) {
            return _settingsPanelViewModelCreator.GetSettingsPanelInstrumentSectionInformation(builder, tierOneSettingsPanelBuilder, _attributeDictionary);
        }

        /// <summary>
        /// Ignored before initialization. The cast assumes the creator derives from
        /// BaseSettingsPanelViewModelCreator and throws if it does not.
        /// </summary>
        public void ChangeMeasurementsButtonEnabledState(bool isEnabled) {
            if (_settingsPanelViewModelCreator != null) {
                ((BaseSettingsPanelViewModelCreator)_settingsPanelViewModelCreator).ChangeMeasurementsButtonEnabledState(isEnabled);
            }
        }

        /// <summary>
        /// Builds a new creator per call instead of using the cached one, so the current
        /// enabled-measurement count is used.
        /// </summary>
        public IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation(ITierTwoSettingsPanelBuilder settingsPanelBuilder) {
            return CreateModeSettingsTier2(settingsPanelBuilder, _attributeDictionary, _attributeCollectionDictionary);
        }

        /// <summary>
        /// Order: version, invalidation flag, mode collections, mode attributes, markers,
        /// measurements, layout, then IQ data. Distinct drops attributes reached by more than one
        /// path and keeps their first occurrence.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes() {
            var synchronizedAttributes = new List<IAttribute> {
                _driverVersion,
                _configurationsInvalidatedAttribute
            };

            foreach (var collection in _attributeCollections) {
                synchronizedAttributes.AddRange(collection.CollectSynchronizedAttributes());
            }

            synchronizedAttributes.AddRange(_attributes);

            synchronizedAttributes.AddRange(MarkerCollection.CollectSynchronizedAttributes());

            foreach (var measurement in _measurements) {
                synchronizedAttributes.AddRange(measurement.CollectSynchronizedAttributes());
            }

            synchronizedAttributes.AddRange(LayoutManager.CollectSynchronizedAttributes());

            synchronizedAttributes.AddRange(IQDataManager.CollectSynchronizedAttributes());

            return synchronizedAttributes.Distinct();
        }

        /// <summary>
        /// Returns the cached list, which is null before the first
        /// UpdateAttributesCausingLayoutChange.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange() {
            return _attributesCausingLayoutChange;
        }

        public IEnumerable<IAttribute> GetAttributesInvalidatingConfiguration() {
            return _driverPluginModeManager.GetAttributesInvalidatingConfiguration(Name,
                _attributeDictionary);
        }

        /// <summary>
        /// The flag is passed only to measurements; raw IQ results are always cleared.
        /// </summary>
        public void ClearResults(bool clearOnlyUnavailableResults) {
            foreach (var measurement in _measurements) {
                measurement.ClearResults(clearOnlyUnavailableResults);
            }

            IQDataManager.ClearResults();
        }

        public void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason) {
            _driverPluginModeManager.ResetUIOnlyAttributes(Name, _attributeDictionary, attributeResetReason);
            _measurements.ForEach(x => x.ResetUIOnlyAttributes(attributeResetReason));
        }

        /// <summary>
        /// The casts throw if the lexicon is not a ConfigurationLexicon or the container is not a
        /// JObject. On import, a missing measurement group skips the SFP-only attributes as well.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export) {
            var configurationLexicon = (ConfigurationLexicon) lexicon;
            var modeJObject = (JObject) container;

            if (export) {
                ExportSFPonlyModeConfiguration(lexicon, modeJObject);
                ExportMeasurementConfiguration(lexicon, configurationLexicon, modeJObject);
            }
            else {
                if (!modeJObject.IsPropertyPresent(configurationLexicon.MeasurementGroup)) {
                    return;
                }

                ImportSFPonlyModeConfiguration(lexicon, modeJObject);
                ImportMeasurementConfiguration(lexicon, configurationLexicon, modeJObject);
            }
        }

        public void MarkForDelete() {
            _isPendingDelete = true;
        }

        /// <summary>
        /// Marks the configuration as invalid, so the next query clears results and does a full
        /// read. The port is reset because Configure will not write it while the flag is set.
        /// </summary>
        public void InvalidateConfiguration() {
            _configurationsInvalidatedAttribute.CurrentValue = true;
            SelectedPortAttribute.ResetValueToDefault();
        }

        public IAttributeSource Clone() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The group's child collections are appended to the flat list so later traversals of
        /// AllAttributeCollections include them.
        /// </summary>
        public void AddRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection) {
            parentCollection.AddGroup(group);
            _allAttributeCollections.AddRange(group.GetAllChildCollections());
        }

        public void RemoveRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection) {
            parentCollection.RemoveGroup(group);
            // List.Remove drops only the first matching entry for each child collection.
            group.GetAllChildCollections().ForEach(collection => _allAttributeCollections.Remove(collection));
        }

        /// <summary>
        /// Combines invalidating attributes with the attributes that change visibility or layout in
        /// mode attributes, collections and measurements. The result is de-duplicated and
        /// materialized, so it is a snapshot until the next call.
        /// </summary>
        public void UpdateAttributesCausingLayoutChange() {
            var allDriverAttributes = GetAllDriverAttributes();
            var attributesCausingLayoutChange = new List<IAttribute>();
            attributesCausingLayoutChange.AddRange(GetAttributesInvalidatingConfiguration());
            foreach (var attribute in _attributes) {
                attributesCausingLayoutChange.AddRange(attribute.GetAttributesCausingVisibilityChange(allDriverAttributes));
            }

            foreach (var collection in _attributeCollections) {
                attributesCausingLayoutChange.AddRange(collection.GetAttributesCausingLayoutChange(allDriverAttributes));
            }

            foreach (var measurement in _measurements) {
                attributesCausingLayoutChange.AddRange(measurement.GetAttributesCausingLayoutChange(allDriverAttributes));
            }

            _attributesCausingLayoutChange = attributesCausingLayoutChange.Distinct().ToList();
        }

        /// <summary>
        /// A mode pending deletion only marks its synchronized attributes clean, so leftover
        /// changes are not reported.
        /// </summary>
        private void CheckState(IDeviceCapabilities deviceCapabilities) {
            if (_isPendingDelete) {
                foreach (var synchronizedAttribute in CollectSynchronizedAttributes()) {
                    synchronizedAttribute.MarkClean();
                }
                return;
            }

            // Attributes still waiting in the repeated-attribute add queue are included so state
            // rules can see values that are not yet in their collection.
            var allRepeatedAttributes = GetAllDriverAttributes().ToList();
            allRepeatedAttributes.AddRange(_repeatedAttributeSourceManager.GetAllAttributesInAddQueue());

            foreach (var collection in _attributeCollections) {
                collection.CheckState(allRepeatedAttributes, _repeatedAttributeSourceManager, deviceCapabilities);
            }

            foreach (var attribute in _attributes) {
                attribute.CheckState(allRepeatedAttributes, deviceCapabilities);
            }

            foreach (var measurement in _measurements) {
                measurement.CheckState(deviceCapabilities, _repeatedAttributeSourceManager, allRepeatedAttributes);
            }

            _markerCollection.CheckState(allRepeatedAttributes, _repeatedAttributeSourceManager, deviceCapabilities);
        }

        /// <summary>
        /// Contains mode attributes, collection, marker and measurement attributes, keeping only
        /// IDriverAttribute instances. The version, invalidation, layout and IQ attributes are not
        /// included.
        /// </summary>
        private IEnumerable<IDriverAttribute> GetAllDriverAttributes() {
            var attributes = new List<IAttribute>(_attributes);
            foreach (var collection in _attributeCollections) {
                attributes.AddRange(collection.CollectSynchronizedAttributes());
            }

            attributes.AddRange(_markerCollection.CollectSynchronizedAttributes());

            foreach (var measurement in _measurements) {
                attributes.AddRange(measurement.CollectSynchronizedAttributes());
            }

            return attributes.Distinct().Where(attribute => attribute is IDriverAttribute)
                .Select(attribute => (IDriverAttribute)attribute).ToList();
        }

        private IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateModeSettingsTier2(ITierTwoSettingsPanelBuilder settingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary) {
            var settingsPanelViewModelAttributesCreator = SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(_settingsPanel, IsOnlySingleMeasurementEnabled(), _pinMapService);
            return settingsPanelViewModelAttributesCreator.CreateModeSettingsTier2(settingsPanelBuilder, _attributeDictionary, _attributeCollectionDictionary, _measurements);
        }

        /// <summary>
        /// True only for exactly one enabled measurement; zero or two or more give false.
        /// </summary>
        private bool IsOnlySingleMeasurementEnabled() {
            return _measurements.Count(x => x.Enabled) == 1;
        }

        private void CheckEnabledMeasurements(IDriverOperations driverOperations, IEnumerable<IDriverAttribute> changedAttributes) {

            // A measurement counts as newly enabled when it is enabled now and its enable
            // attribute is among the changed attributes.
            var newlyEnabledMeasurements = EnabledMeasurements.Where(measurement => changedAttributes.Contains(measurement.MeasurementEnabledAttribute));

            var measurementsToDisable = GetMeasurementsToDisable(newlyEnabledMeasurements);

            foreach (var measurement in measurementsToDisable) {
                ((IBooleanAttribute)measurement.MeasurementEnabledAttribute).CurrentValue = false;
                measurement.MeasurementEnabledAttribute.Configure(driverOperations);
            }
        }

        /// <summary>
        /// Only the first newly enabled measurement decides. If A and B (composite) and C (not
        /// composite) are enabled and composite D is newly enabled, only C is disabled. If
        /// non-composite E is newly enabled, A, B, C and D are all disabled.
        /// </summary>
        private IEnumerable<IMeasurement> GetMeasurementsToDisable(IEnumerable<IMeasurement> newlyEnabledMeasurements) {
            var measurementsToDisable = new List<IMeasurement>();

            if (!newlyEnabledMeasurements.Any()) {
                return measurementsToDisable;
            }

            var newlyEnabledMeasurement = newlyEnabledMeasurements.FirstOrDefault();

            if (newlyEnabledMeasurement.SupportsCompositeMeasurement) {
                measurementsToDisable.AddRange(EnabledMeasurements.Where(measurement => !measurement.SupportsCompositeMeasurement));
            }
            else {
                measurementsToDisable.AddRange(EnabledMeasurements.Except(new[] { newlyEnabledMeasurement }));
            }

            return measurementsToDisable;
        }

        private void QueryDriverVersion(IDriverOperations driverOperations) {
            // The RFmx version cannot change per session so it only needs to be queried once.
            if (_driverVersion.CurrentValue == string.Empty) {
                _driverVersion.CurrentValue = driverOperations.DriverVersion;
            }
        }

        /// <summary>
        /// Order: marker collection, then each mode collection followed by its child collections,
        /// then each measurement's collections.
        /// </summary>
        private void InitializeAllAttributeCollectionsList() {
            _allAttributeCollections = new List<IRepeatedAttributesCollection>();
            _allAttributeCollections.Add(_markerCollection);

            _attributeCollections.ForEach(collection => {
                _allAttributeCollections.Add(collection);
                _allAttributeCollections.AddRange(collection.GetAllChildCollections());
            });

            _measurements.ForEach(measurement => _allAttributeCollections.AddRange(measurement.GetAllCollections()));
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private void Query(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IMeasurement> measurementsToQuery) {
            OnFirstTimeQuery(deviceCapabilities);

            // Query is passed as the context action, so collections and measurements read authored
            // values through the validated path.
            QueryAuthorship(attribute => attribute.Query(driverOperations), driverOperations, measurementsToQuery);

            QueryDriverVersion(driverOperations);
            QueryCommon(attribute => attribute.Query(driverOperations),
                collection => collection.Query(driverOperations, false, _repeatedAttributeSourceManager),
                measurement => measurement.Query(driverOperations, deviceCapabilities, _repeatedAttributeSourceManager),
                measurementsToQuery);

            if (_configurationsInvalidatedAttribute.CurrentValue) {
                ClearResults(false);
            }
            CheckState(deviceCapabilities);

            _markerCollection.QueryResults(driverOperations);

            _configurationsInvalidatedAttribute.CurrentValue = false;
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private void QueryUnvalidated(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IMeasurement> measurementsToQuery) {
            OnFirstTimeQuery(deviceCapabilities);

            QueryAuthorship(attribute => attribute.QueryUnvalidated(driverOperations), driverOperations, measurementsToQuery);

            QueryDriverVersion(driverOperations);

            if (!_configurationsInvalidatedAttribute.CurrentValue) {
                var attributesInErroredState = _driverPluginModeManager.GetAttributesThatNeedToBeQueriedInErroredState(Name, _attributeDictionary, GetAllDriverAttributes());
                foreach (var attribute in attributesInErroredState) {
                    attribute.QueryUnvalidated(driverOperations);
                }
                CheckState(deviceCapabilities);
                return;
            }

            ClearResults(false);

            QueryCommon(attribute => attribute.QueryUnvalidated(driverOperations),
                collection => collection.QueryUnvalidated(driverOperations, false, _repeatedAttributeSourceManager),
                measurement => measurement.QueryUnvalidated(driverOperations, deviceCapabilities, _repeatedAttributeSourceManager),
                measurementsToQuery);

            CheckState(deviceCapabilities);

            _configurationsInvalidatedAttribute.CurrentValue = false;
        }

        /// <summary>
        /// Runs once per instance, on whichever query path comes first.
        /// </summary>
        private void OnFirstTimeQuery(IDeviceCapabilities deviceCapabilities) {
            if (_isFirstTimeQuery) {
                CheckState(deviceCapabilities);
                _isFirstTimeQuery = false;
            }
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations,
            IEnumerable<IMeasurement> measurementsToQuery) {
            // Plain attributes query their own authorship. Collections and measurements also get
            // the context action, Query or QueryUnvalidated, to apply.
            QueryCommon(attribute => attribute.QueryAuthorship(driverOperations),
                collection => collection.QueryAuthorship(contextSpecificQueryAction, driverOperations, _repeatedAttributeSourceManager),
                measurement => measurement.QueryAuthorship(contextSpecificQueryAction, driverOperations, _repeatedAttributeSourceManager),
                measurementsToQuery);
        }

        /// <summary>
        /// Sets the enable values locally without configuring the driver. A filter of "X" leaves
        /// only the measurement named exactly "X" enabled, compared with ordinal equality.
        /// </summary>
        private void ApplyMonitorModeMeasurementFilter(IMonitorModeFilter monitorModeFilter) {
            var measurementToEnable = monitorModeFilter.MeasurementFilterValue;
            _measurements.ForEach(measurement => ((IBooleanAttribute)measurement.MeasurementEnabledAttribute).CurrentValue = measurement.Name == measurementToEnable);
        }

        /// <summary>
        /// Order: mode collections, markers, mode attributes, then only the chosen measurements.
        /// Everything except the measurements is always queried in full.
        /// </summary>
        private void QueryCommon(Action<IDriverAttribute> contextSpecificQueryAttributeAction,
            Action<IRepeatedAttributesCollection> contextSpecificQueryCollectionAction,
            Action<IMeasurement> contextSpecificQueryMeasurementAction,
            IEnumerable<IMeasurement> measurementsToQuery) {
            _attributeCollections.ForEach(contextSpecificQueryCollectionAction);
            contextSpecificQueryCollectionAction(_markerCollection);
            _attributes.ForEach(contextSpecificQueryAttributeAction);
            measurementsToQuery.ForEach(contextSpecificQueryMeasurementAction);
        }


        /// <summary>
        /// Entries without a measurement name are skipped, and names that match no measurement are
        /// ignored through the null-conditional call. A non-object entry makes the JObject cast
        /// throw.
        /// </summary>
        private void ImportMeasurementConfiguration(IConfigurationLexicon lexicon, ConfigurationLexicon rfsiganLexicon, JObject modeJObject) {
            foreach (var measurementJObject in modeJObject[rfsiganLexicon.MeasurementGroup]) {
                if (!((JObject)measurementJObject).IsPropertyPresent(rfsiganLexicon.Measurement)) {
                    continue;
                }

                var measurementName = measurementJObject[rfsiganLexicon.Measurement].ToString();
                var measurement = _measurements.FirstOrDefault(m => m.Name.Equals(measurementName));
                measurement?.ExchangeConfiguration(lexicon, (JObject)measurementJObject, false);
            }
        }

        /// <summary>
        /// Writes one object per measurement, enabled or not, each tagged with its name, and
        /// replaces any existing measurement-group property.
        /// </summary>
        private void ExportMeasurementConfiguration(IConfigurationLexicon lexicon, ConfigurationLexicon rfsiganLexicon,
            JObject modeJObject) {
            var measurementsArray = new JArray();
            foreach (var measurement in _measurements) {
                var measurementJObject = new JObject();
                measurementJObject[rfsiganLexicon.Measurement] = measurement.Name;
                measurement.ExchangeConfiguration(lexicon, measurementJObject, true);
                measurementsArray.Add(measurementJObject);
            }

            modeJObject[rfsiganLexicon.MeasurementGroup] = measurementsArray;
        }

        /// <summary>
        /// Uses the same manager-supplied attribute list as the import, with each value stored
        /// under its attribute's tag directly on the mode object.
        /// </summary>
        private void ExportSFPonlyModeConfiguration(IConfigurationLexicon lexicon,
            JObject modeJObject) {
            var sfponlyAttributes = _driverPluginModeManager.GetSFPOnlyAttributesThatParticipateInExchangeConfiguration(Name, _attributeDictionary);
            foreach (var attribute in sfponlyAttributes) {
                lexicon.ExchangeConfiguration(modeJObject, attribute.Tag, attribute, true);
            }
        }

        /// <summary>
        /// Reads values back under the same tags that the export wrote.
        /// </summary>
        private void ImportSFPonlyModeConfiguration(IConfigurationLexicon lexicon,
            JObject modeJObject) {
            var sfponlyAttributes = _driverPluginModeManager.GetSFPOnlyAttributesThatParticipateInExchangeConfiguration(Name, _attributeDictionary);
            foreach (var attribute in sfponlyAttributes) {
                lexicon.ExchangeConfiguration(modeJObject, attribute.Tag, attribute, false);
            }
        }
    }
}
