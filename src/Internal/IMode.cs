using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A measurement mode: its measurements, traces, markers, layout and IQ capture, plus how it is
    /// configured, queried and shown in the settings panels.
    /// </summary>
    internal interface IMode : IConfigurationExchange, IAttributeSource
    {
        string Name { get; }

        string DisplayName { get; }
        
        /// <summary>
        /// Version reported by RFmx for this mode.
        /// </summary>
        string RFmxVersion { get; }

        string ShortDisplayName { get; }

        bool IsImportGenerationConfigurationFileSupported { get; }

        IEnumerable<IMeasurement> Measurements { get; }

        /// <summary>
        /// Subset of Measurements that are enabled.
        /// </summary>
        IEnumerable<IMeasurement> EnabledMeasurements { get; }

        IEnumerable<ITrace> Traces { get; }

        IMarkerCollection MarkerCollection { get; }

        IEnumerable<IRepeatedAttributesCollection> AllAttributeCollections { get; }

        IEnumAttribute<Port> SelectedPortAttribute { get; }

        ILayoutManager LayoutManager { get; }

        IIQDataManager IQDataManager { get; }

        /// <summary>
        /// Configures a mode to use a specific device configuration
        /// </summary>
        /// <param name="driverOperations">Driver operations used to set attribute values</param>
        /// <param name="deviceCapabilities">The device capabilities of the device the .config is being applied to.</param>
        /// <param name="changedAttributes">The changed attributes.</param>
        void Configure(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IAttribute> changedAttributes);

        /// <summary>
        /// Queries the mode for results.
        /// </summary>
        void Query(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Queries the unvalidated mode.
        /// </summary>
        /// <remarks>
        /// This method does not do any validation and does not update UI approximations for measurements that were partially failed at a previous point.
        /// Expects the same device configuration as configuration done for the mode.
        /// </remarks>
        void QueryUnvalidated(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Monitor mode query; the filter limits which results are read.
        /// </summary>
        void QueryForMonitorMode(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IMonitorModeFilter monitorModeFilter);

        /// <summary>
        /// Monitor mode counterpart of QueryUnvalidated; it does no validation.
        /// </summary>
        public void QueryUnvalidatedForMonitorMode(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IMonitorModeFilter monitorModeFilter);

        /// <summary>
        /// Applies the sfp mode defaults to the driver.
        /// </summary>
        void ConfigureSFPDefaults(IDriverOperations driverOperations);

        /// <summary>
        /// Reads the latest results through the driver and stores them on the mode.
        /// </summary>
        void UpdateResults(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities);

        void UpdateRawIQResults(IDriverOperations driverOperations);

        /// <summary>
        /// Must run before any settings panel attributes are created for this mode.
        /// </summary>
        void InitializeSettingsPanelViewModelCreator();

        /// <summary>
        /// Creates the mode-specific view model attributes.
        /// </summary>
        /// <param name="builder">
        /// A settings panel view model attribute builder for creating a view model attribute without requiring firmware support.
        /// </param>
        /// <param name="deviceCapabilities">
        /// Device capabilities used to conditionally decide whether a view model attribute is enabled in the settings panel.
        /// </param>
        /// <param name="tierOneSettingsPanelBuilder">
        /// A Tier One settings panel builder for adding settings panel view model attributes as well as creating and adding new sections and categories.
        /// </param>
        void CreateModeSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IDeviceCapabilities deviceCapabilities, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder);

        /// <summary>
        /// Creates mode-specific signal-section view model attributes.
        /// </summary>
        /// <param name="builder">
        /// A settings panel view model attribute builder for creating a view model attribute without requiring firmware support.
        /// </param>
        /// <param name="tierOneSettingsPanelBuilder">
        /// A Tier One settings panel builder for adding settings panel view model attributes as well as creating and adding new sections and categories.
        /// </param>
        void CreateSettingsPanelSignalSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder);

        /// <summary>
        /// Returns the instrument section information shown in the settings panel.
        /// </summary>
        SettingsPanelInstrumentSectionInformation GetSettingsPanelInstrumentSectionInformation(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder);

        /// <summary>
        /// Returns the tier two host information for each key.
        /// </summary>
        IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation(ITierTwoSettingsPanelBuilder settingsPanelBuilder);

        /// <summary>
        /// Get any enabled attributes which invalidate the configuration for this mode.
        /// </summary>
        IEnumerable<IAttribute> GetAttributesInvalidatingConfiguration();

        /// <summary>
        /// Clears results that are not marked as unavailable by RFmx.
        /// </summary>
        /// <param name="clearOnlyUnavailableResults">Whether to clear only unavailable or all results</param>
        void ClearResults(bool clearOnlyUnavailableResults);

        /// <summary>
        /// Changes the state of the Measurement setup area button in the mode main panel.
        /// </summary>
        /// <param name="isEnabled">Indicates if the button must be enabled.
        /// <see langword="true"/> to enable the button,
        /// <see langword="false"/> to disable the button.
        /// </param>
        void ChangeMeasurementsButtonEnabledState(bool isEnabled);

        /// <summary>
        /// Resets the attributes that exist only in the UI for the given reason.
        /// </summary>
        void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason);

        /// <summary>
        /// Tier two command sources to add to the tier two memento.
        /// </summary>
        IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources();

        /// <summary>
        /// Collects the mode data item.
        /// </summary>
        /// <param name="parent">The parent data item.</param>
        /// <returns></returns>
        ModeDataCaptureItem CollectDataItems(IDataItem parent);

        /// <summary>
        /// Marks the mode for deletion.
        /// </summary>
        void MarkForDelete();

        void InvalidateConfiguration();

        /// <summary>
        /// Updates which attributes are available for the given monitor mode value.
        /// </summary>
        void UpdateAttributeAvailabilityForMonitorMode(MonitorMode currentValue);

        /// <summary>
        /// Updates which attributes can be read or written for the given monitor mode value.
        /// </summary>
        void UpdateAttributeAccessForMonitorMode(MonitorMode currentValue);

        /// <summary>
        /// Adds the repeated attribute group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="parentCollection">The parent collection.</param>
        void AddRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection);

        /// <summary>
        /// Removes the repeated attribute group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="parentCollection">The parent collection.</param>
        void RemoveRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection);

        /// <summary>
        /// Updates the attributes causing layout change.
        /// </summary>
        void UpdateAttributesCausingLayoutChange();
    }
}
