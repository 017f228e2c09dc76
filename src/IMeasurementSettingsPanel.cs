using System.Collections.Generic;
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a settings panel for a given measurement in the list of the left side of the front panel.
    /// </summary>
    public interface IMeasurementSettingsPanel
    {
    }

    /// <summary>
    /// A settings panel for a measurement that allows for multi-measurement selection.
    /// </summary>
    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        /// <summary>
        /// Creates viewmodel attributes for configuring this measurement's first-level attributes.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">Used to create common tier one attributes.</param>
        /// <param name="attributeDictionary">The attributes of the personality in dictionary form.</param>
        /// <param name="attributeCollectionDictionary">The attribute collections of the personality in dictionary form.</param>
        /// <returns>The view model attributes.</returns>
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates tier two list items for this measurement.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">Used to create common tier two attributes.</param>
        /// <param name="attributeDictionary">The attributes of the personality in dictionary form.</param>
        /// <param name="attributeCollectionDictionary">The attribute collections of the personality in dictionary form.</param>
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// A settings panel for a personality that only has a single measurement. This is the same as the multi-measurement settings panel, except
    /// with some additional tier two grouping methods expected so that the user has immediate access to grouped controls without selecting
    /// various subsettings panels within a single settings panel.
    /// </summary>
    public interface IMeasurementSettingsPanelSingleMeasurement : IMeasurementSettingsPanel
    {
        /// <summary>
        /// Gets the list of attribute tags that are used for the Frequency attribute in tier two.
        /// </summary>
        string[] Tier2FrequencyAttributeTags { get; }

        /// <summary>
        /// Gets the list of attribute tags that are used for the Span attribute in tier two.
        /// </summary>
        string[] Tier2SpanAttributeTags { get; }

        /// <summary>
        /// Gets the list of attribute tags that are used for the PowerUnits attribute in tier two.
        /// </summary>
        string[] Tier2PowerUnitsAttributeTag { get; }
        
        /// <summary>
        /// Gets the list of attribute tags that are used for the bandwidth advanced settings in tier two.
        /// </summary>
        string[] Tier2BandwidthAdvancedAttributeTags { get; }
        
        /// <summary>
        /// Gets the list of attribute tags that are used for the averaging advanced settings in tier two.
        /// </summary>
        string[] Tier2AveragingAttributeTags { get; }

        /// <summary>
        /// Gets the list of trace attribute tags that are used for the trace settings in tier two.
        /// </summary>
        string[] Tier2TraceAttributeTags { get; }

        /// <summary>
        /// Gets the list of attribute tags that are used for the amplitude advanced settings in tier two.
        /// </summary>
        Dictionary<string, IList<string>> Tier2AmplitudeAttributeTagsByGroup { get; }

        /// <summary>
        /// Creates the measurement-level (as opposed to instrument, which is separate) attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attributes collections, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateMeasurementSetupTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates the frequency-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateFrequencyTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);
        
        /// <summary>
        /// Creates the amplitude-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateAmplitudeTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the bandwidth-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateBandwidthTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the trace-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateTraceTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates other measurement-level attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateMeasurementTier2ListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates the RBW-related tier two elements.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateTier2RBWGroupViewModelAttribute(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates tier two VBW attributes.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateTier2VBWGroupViewModelAttribute(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates tier two sweep time attributes.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateTier2SweepTimeGroupViewModelAttribute(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);
    }
}
