using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.Common;
using NationalInstruments.InstrumentFramework.RF.Calibration;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Saved instrument configuration: it holds the modes, the active mode, monitor mode settings,
    /// data capture settings and data source settings.
    /// </summary>
    internal interface IInstrumentMemento : NationalInstruments.InstrumentFramework.IInstrumentMemento, IMemento, IChannelCollection, IDeviceDiscoveryObserver
    {   
        bool DebugControlSupported { get; }

        bool MonitorModeSupported { get; }

        IEnumerable<string> SupportedModes { get; }

        string DefaultMode { get; }

        /// <summary>
        /// Requested run mode, kept as an attribute so it is saved with the configuration.
        /// </summary>
        IEnumAttribute<RunMode> RunMode { get; }

        IEnumerable<EnableModeAttribute> EnableModeAttributes { get; }

        IBooleanAttribute CanAcquire { get; }

        IEnumerable<IAttributeSource> Modes { get; }

        IMode ActiveMode { get; }

        IEnumerable<string> ModeNames { get; }

        /// <summary>
        /// Names of the modes loaded from the configuration; unlike the other collections here it
        /// can be set.
        /// </summary>
        IEnumerable<string> LoadedModes { get; set; }

        bool PendingUpdate { get; }

        IModeManager ModeManager { get; }

        IMonitorModeFilter MonitorModeFilter { get; }

        IRepeatedAttributeSourceManager RepeatedAttributeSourceManager { get; }

        IBooleanAttribute ForceAllTracesEnabledAttribute { get; }

        IEnumAttribute<DataCapturePartition> DataCapturePartitionAttribute { get; }

        /// <summary>
        /// Monitor mode updates happen once every N execute polls, and this property gives N.
        /// </summary>
        long MonitorModeUpdateIntervalAsMultipleOfExecutePollInterval { get; }

        IEnumerable<IRepeatedAttributesCollection> AllAttributeCollections { get; }

        MonitorModeSettings MonitorModeSettings { get; }

        RevertConfiguration RevertConfiguration { get; }

        ISelfCalCapabilities SelfCalCapabilities { get; }

        ISelfCalStepsToOmitCapabilities SelfCalStepsToOmitCapabilities { get; }

        IBooleanAttribute PinSiteAwarePreferencesChanged { get; }

        IEnumAttribute<DataSource> DataSourceAttribute { get; }

        IFilePathAttribute DataSourceFilePath { get; }

        IEnumAttribute<string> BitfileAttribute { get; }

        /// <summary>
        /// Refreshes the attributes whose change forces a new layout of the results.
        /// </summary>
        void UpdateAttributesCausingLayoutChange();

        string GetModeDisplayName(string modeName);

        /// <summary>
        /// Configures the active mode
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="changedAttributes">The changed attributes.</param>
        void ConfigureActiveMode(IDriverOperations driverOperations, IEnumerable<IAttribute> changedAttributes);

        /// <summary>
        /// Queries the active mode for results.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        void QueryActiveMode(IDriverOperations driverOperations);

        /// <summary>
        /// Queries the unvalidated active mode.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <remarks>
        /// This method does not do any validation and does not update UI approximations for measurements that were partially failed at a previous point.
        /// Expects the same device configuration as configuration done for the active mode.
        /// </remarks>
        void QueryUnvalidatedActiveMode(IDriverOperations driverOperations);

        /// <summary>
        /// Monitor mode counterpart of QueryActiveMode.
        /// </summary>
        void QueryActiveModeForMonitorMode(IDriverOperations driverOperations);

        /// <summary>
        /// Monitor mode counterpart of QueryUnvalidatedActiveMode; it does no validation either.
        /// </summary>
        void QueryUnvalidatedActiveModeForMonitorMode(IDriverOperations driverOperations);

        void UpdateAttributeAvailabilityForMonitorMode();

        void UpdateActiveModeResults(IDriverOperations driverOperations);

        void UpdateRawIQResults(IDriverOperations driverOperations);

        void ClearActiveModeResults();

        /// <summary>
        /// Handles a change of the active mode and returns the mode that is active afterwards.
        /// </summary>
        IMode HandleModeChanged(string newMode);

        /// <summary>
        /// The optional sfp-only configuration is applied to the added mode; when it is empty the
        /// mode is added without it.
        /// </summary>
        IMode HandleModeAdded(string modeToAdd, string sfpOnlyAttributesExchangeConfiguration = "");

        /// <summary>
        /// Removes the named mode and returns a mode as the result.
        /// </summary>
        IMode HandleModeRemoved(string modeNameToRemove);

        /// <summary>
        /// Creates a new active mode whose name is specified as input parameter
        /// This method updates dictionary containing both active mode and non-active modes
        /// </summary>
        /// <param name="desiredActiveModeName">Name of the new mode.</param>
        /// <param name="sfpOnlyAttributesExchangeConfiguration">The sfp-only xml configuration that should be exchanged to the newly created mode.</param>
        void UpdateModeConfiguration(string desiredActiveModeName, string sfpOnlyAttributesExchangeConfiguration = "");

        /// <summary>
        /// With export set to true the configuration is written into the container; otherwise it is
        /// read from the container into the mode.
        /// </summary>
        void ExchangeSFPOnlyConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export, string activeModeName = "");

        /// <summary>
        /// Enables the modes and exchanges the given sfp-only configuration with them.
        /// </summary>
        void UpdateEnabledModes(IDriverOperations driverOperations, string sfpOnlyAttributesExchangeConfiguration);

        void ResetUI(AttributeResetReason attributeResetReason);

        /// <summary>
        /// Resets the configuration.
        /// </summary>
        void InvalidateConfiguration(IDriverOperations driverOperations);

        void ResetToDefault();

        /// <summary>
        /// Collects the data items.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>Returns the data capture items</returns>
        InstrumentDataCaptureItem CollectDataItems(IDataItem parent);

        /// <summary>
        /// Adds the group under the given parent collection; RemoveRepeatedAttributeGroup is its
        /// counterpart.
        /// </summary>
        void AddRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection);

        void RemoveRepeatedAttributeGroup(IRepeatedAttributeGroup group, IRepeatedAttributesCollection parentCollection);

        /// <summary>
        /// Applies the monitor mode settings through the driver operations.
        /// </summary>
        void ConfigureMonitorModeSettings(IDriverOperations driverOperations);
    }
}
