using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents the settings panel of a mode.
    /// </summary>
    public interface IModeSettingsPanel
    {
        /// <summary>
        /// Gets the name of the mode.
        /// </summary>
        string ModeName { get; }

        /// <summary>
        /// Creates the instrument attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateInstrumentTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the trigger section.
        /// </summary>
        /// <param name="builder">The settings panel view model attribute builder.</param>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="createTriggerHeaderSectionAction">Creates the header section of the trigger.</param>
        void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction);

        /// <summary>
        /// Creates the de-embedding attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateDeembeddingViewModelAttributeList(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the signal attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        (IViewModelAttribute, IEnumerable<IViewModelAttribute>) CreateSignalTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the limited configuration change attributes.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateLimitedConfigurationChangeViewModelAttribute(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the delegate that builds the instrument attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        ViewModelAttributeListCreatorDelegate CreateInstrumentTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates the delegate that builds the trigger attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates additional tier two list items of the mode.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Gets the attribute indicating whether de-embedding is applied.
        /// </summary>
        /// <param name="attributeDictionary">The dictionary of attributes.</param>
        BooleanAttribute GetDeembeddingAppliedAttribute(IDictionary<string, IDriverAttribute> attributeDictionary);
    }

    /// <summary>
    /// A settings panel for a mode that allows for multi-measurement selection.
    /// </summary>
    public interface IModeSettingsPanelMultipleMeasurements : IModeSettingsPanel
    {
        /// <summary>
        /// Gets the identifier of the personality panel in tier two.
        /// </summary>
        string PersonalityTier2PanelIdentifier { get; }

        /// <summary>
        /// Creates the personality attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the delegate that builds the frequency attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates the delegate that builds the amplitude attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Creates the delegate that builds the bandwidth attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// A settings panel for a mode that only has a single measurement.
    /// </summary>
    public interface IModeSettingsPanelSingleMeasurement : IModeSettingsPanel
    {
        /// <summary>
        /// Creates the frequency-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        IEnumerable<IViewModelAttribute> CreateFrequencyTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the amplitude-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        IEnumerable<IViewModelAttribute> CreateAmplitudeTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the bandwidth-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        IEnumerable<IViewModelAttribute> CreateBandwidthTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the trace-related attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        IEnumerable<IViewModelAttribute> CreateTraceTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the common attributes in tier one.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder">The tier one settings builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        IEnumerable<IViewModelAttribute> CreateCommonTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the delegate that builds the frequency attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the delegate that builds the amplitude attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the delegate that builds the bandwidth attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the delegate that builds the span attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        ViewModelAttributeListCreatorDelegate CreateSpanTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);

        /// <summary>
        /// Creates the delegate that builds the trace attributes in tier two.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">The tier two builder.</param>
        /// <param name="attributeDictionary">The dictionary of attributes, to avoid iterating over them.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, to avoid iterating over them.</param>
        /// <param name="enabledMeasurementSettingsPanel">The settings panel of the enabled measurement.</param>
        ViewModelAttributeListCreatorDelegate CreateTraceTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IMeasurementSettingsPanelSingleMeasurement enabledMeasurementSettingsPanel);
    }
}
