using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A factory for creating the mode, measurement, and trace and results components of RFSigAn.
    /// </summary>
    public interface IModeManager
    {
        /// <summary>
        /// Returns a list of the modes specific for this device.
        /// </summary>
        IEnumerable<string> SupportedModes { get; }

        /// <summary>
        /// Defines the default mode for this device.
        /// </summary>
        string DefaultMode { get; }
        
        /// <summary>
        /// Creates mode (non-measurement) attributes for the given mode and attribute creation info.
        /// </summary>
        /// <param name="mode">The mode for which to create the attributes.</param>
        /// <param name="attributeCreationInfo">The attribute creation info for the attributes.</param>
        /// <returns>The mode attributes.</returns>
        IEnumerable<IDriverAttribute> CreateModeAttributes(string mode, AttributeCreationInfo attributeCreationInfo);

        /// <summary>
        /// Creates a list of mode repeated attribute collections for the given mode and mode attributes
        /// </summary>
        /// <param name="mode">The mode for which to create the repeated attributes.</param>
        /// <param name="modeAttributes">The mode attributes used to create the repeated attributes.</param>
        /// <returns>A list of the mode's repeated attribute collections.</returns>
        IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(string mode, IEnumerable<IDriverAttribute> modeAttributes);


        /// <summary>
        /// Creates a settings panel for a given mode.
        /// </summary>
        /// <param name="mode">The mode for which to create a settings panel.</param>
        /// <returns>The settings panel of the mode.</returns>
        IModeSettingsPanel CreateModeSettingsPanel(string mode);

        /// <summary>
        /// Creates a list of measurements for the given mode.
        /// </summary>
        /// <param name="mode">The mode for which to create the measurements.</param>
        /// <param name="modeAttributes">The mode attributes.</param>
        /// <param name="modeMarkerCollection">The mode marker collection.</param>
        /// <param name="attributeCreationInfo">The attribute creation info for the attributes.</param>
        /// <returns>A list of the mode's measurements.</returns>
        IEnumerable<IMeasurement> CreateMeasurements(string mode, IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo);

        /// <summary>
        /// Returns the attributes that need to override the default values during exchange configuration for the given mode.
        /// </summary>
        /// <param name="mode">The mode for which to retrieve the attributes.</param>
        /// <param name="modeAttributesByTag">The mode attributes dictionary with identifier as keys and the corresponding IDriverAttributes as values.</param>
        /// <param name="modeRepeatedAttributesCollectionsByIndexTag">The mode repeated attributes collection dictionary with collection identifiers as keys and the corresponding IRepeatedAttributesCollections as values.</param>
        /// <returns>The attributes that need to override the default values during exchange configuration.</returns>
        IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag);

        /// <summary>
        /// Returns a collection of SFP only attributes for export and import of configuration file
        /// </summary>
        /// <param name="mode">The mode for which to retrieve the attributes.</param>
        /// <param name="modeAttributesByTag"> the dictionary of mode attributes for the given mode.</param>
        /// <returns> The attributes that are SFP only attributes.</returns>
        IEnumerable<IDriverAttribute> GetSFPOnlyAttributesThatParticipateInExchangeConfiguration(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag);

        /// <summary>
        /// Clear some or all UI only attributes
        /// </summary>
        /// <param name="mode">The mode for which to filter the attributes.</param>
        /// <param name="modeAttributesByTag">The mode attributes dictionary with identifier as keys and the corresponding IDriverAttributes as values.</param>
        /// <param name="attributeResetReason"> Filters attributes based on their reset reason and resets them.</param>
        void ResetUIOnlyAttributes(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, AttributeResetReason attributeResetReason);

        /// <summary>
        /// Returns a collection of attributes that are required to be fetched when the module is errored.
        /// </summary>
        /// <param name="mode">The mode for which to retrieve the attributes.</param>
        /// <param name="modeAttributesByTag"> the dictionary of mode attributes for the given mode.</param>
        /// <returns> The attributes to be queried in Measurement states other than Committed.</returns>
        IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes);

        /// <summary>
        /// Returns a collection of attributes that are required to invalidate already established configuration.
        /// </summary>
        /// <param name="mode">The mode for which to retrieve the attributes.</param>
        /// <param name="modeAttributesByTag">The mode attributes dictionary with identifier as keys and the corresponding IDriverAttributes as values.</param>
        /// <returns> The attributes to invalidate configuration.</returns>
        IEnumerable<IAttribute> GetAttributesInvalidatingConfiguration(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag);

        /// <summary>
        /// Creates a <see cref="IMarkerCollection"/> for the given mode.
        /// </summary>
        /// <param name="mode">The mode for which to create the marker collection.</param>
        /// <returns>A <see cref="IMarkerCollection"/>.</returns>
        IMarkerCollection CreateModeMarkerCollection(string mode);

        /// <summary>
        /// Returns display name of a mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>The mode display name.</returns>
        string GetModeDisplayName(string mode);

        /// <summary>
        /// A shorter counterpart to GetModeDisplayName for space-limited labels; its parameter
        /// takes the same mode name.
        /// </summary>
        string GetModeShortDisplayName(string modeName);

        /// <summary>
        /// Returns the actual list of measurements that are allowed in a given mode. 
        /// Example: SA - list of measurements that are allowed in Spectrum Analysis mode, 
        ///          WLAN, GSM - list of measurements that are allowed in respective Personality modes.
        /// </summary>
        /// <returns>List of measurements.</returns>
        IEnumerable<string> GetSupportedMeasurements(string modeName);

        /// <summary>
        /// Returns true if the supplied mode supports export of raw data.
        /// </summary>
        /// <param name="mode">Mode name.</param>
        bool IsCaptureRawIQDataSupported(string mode);

        /// <summary>
        /// Returns true if the supplied mode supports importing of generation configuration file.
        /// </summary>
        /// <param name="mode">Mode name.</param>

        bool IsImportGenerationConfigurationFileSupported(string mode);
        /// <summary>
        /// Returns IDs of those driver attributes that participate in data capture (Data capture configuration)
        /// </summary>
        /// <param name="mode">mode name.</param>
        IEnumerable<string> GetDataCaptureConfigurationAttributesTag(string mode);

        /// <summary>
        /// Returns the attribute tag of the driver attribute that controls the AFE port selection for the given mode.
        /// </summary>
        /// <param name="mode">The mode for which the AFE port selection attribute is retrieved. Supported values:<list type="bullet">
        /// <item><description>SA</description></item>
        /// </list></param>
        /// <returns>The AFE port selection attribute tag.</returns>
        string GetSelectedPortAttributeTag(string mode);

        /// <summary>
        /// Returns whether the AFE port selection is supported for a given mode.
        /// </summary>
        /// <param name="mode">The mode for which the AFE port selection attribute is retrieved. Supported values:<list type="bullet">
        /// <item><description>SA</description></item>
        /// </list></param>
        bool IsSelectedPortSupported(string mode);
        
        /// <summary>
        /// Returns whether the ForceAllTraces attribute is supported in the driver for a given mode. Available only in SA Multi-trace mode.
        /// </summary>
        /// <param name="mode">The mode for which the ForceAllTraces attribute is retrieved. Supported values:<list type="bullet">
        /// <item><description>SA</description></item>
        /// </list></param>
        bool IsForceAllTracesEnabledSupported(string mode);
        
    }
}
