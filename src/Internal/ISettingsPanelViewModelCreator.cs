using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Builds the settings panel content of a mode, from the dictionaries of its attributes and
    /// attribute collections.
    /// </summary>
    internal interface ISettingsPanelViewModelCreator
    {
        /// <summary>
        /// Returns the instrument section information, built from the attribute dictionary.
        /// </summary>
        SettingsPanelInstrumentSectionInformation GetSettingsPanelInstrumentSectionInformation(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates mode-specific signal-section view model attributes.
        /// </summary>
        /// <param name="builder">
        /// A settings panel view model attribute builder for creating a view model attribute without requiring firmware support
        /// </param>
        /// <param name="tierOneSettingsPanelBuilder">
        /// A Tier One settings panel builder for adding settings panel view model attributes as well as creating and adding new sections and categories
        /// </param>
        /// <param name="attributeDictionary">
        /// A dictionary of mode view model attributes to be used in viewModel attribute convertor initialization
        /// </param>
        void CreateSettingsPanelSignalSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Creates the mode-specific viewmodel attributes.
        /// </summary>
        /// <param name="builder">
        /// A settings panel view model attribute builder for creating a view model attribute without requiring firmware support
        /// </param>
        /// <param name="tierOneSettingsPanelBuilder">
        /// A Tier One settings panel builder for adding settings panel view model attributes as well as creating and adding new sections and categories
        /// </param>
        /// <param name="deviceCapabilities">
        /// Device Capabilities used to conditionally decide whether a viewModel attribute is enabled in the settings panel. 
        /// This may be obtained by calling instrument.PermanentSession.Device.DeviceType and comparing the result.
        /// </param>
        /// <param name="attributeDictionary">
        /// A dictionary of mode view model attributes to be used in viewModel attribute convertor initialization
        /// </param>
        /// <param name="attributeCollectionDictionary">
        /// A dictionary of mode attribute collections to be used in viewModel attribute collection initialization
        /// </param>
        /// <param name="measurements">
        /// A list of measurements that will be checked to see if a given measurement in the measurement is enabled or not
        /// </param>
        /// <param name="selectedPortAttribute">
        /// Sets the port(s) on which the given Mode (if singlemode), or all Modes (if multimode) are queried based on measurement state.
        /// </param>
        void CreateModeSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, IDeviceCapabilities deviceCapabilities, Dictionary<string, IDriverAttribute> attributeDictionary,
                                                Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<IMeasurement> measurements, IEnumAttribute<Port> selectedPortAttribute);

        /// <summary>
        /// Creates the Mode Settings Tier 2 attributes.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder">
        /// A Tier Two settings panel builder for adding and removing configuration setting panels from the Tier Two view
        /// </param>
        /// <param name="attributeDictionary">
        /// A dictionary of mode view model attributes to be used in viewModel attribute convertor initialization
        /// </param>
        /// <param name="attributeCollectionDictionary">
        /// A dictionary of mode attribute collections to be used in viewModel attribute collection initialization
        /// </param>
        /// <param name="measurements">
        /// The list of measurements this mode uses to fetch results from
        /// </param>
        IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateModeSettingsTier2(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, 
            Dictionary<string, IDriverAttribute> attributeDictionary, 
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, 
            IEnumerable<IMeasurement> measurements);

        /// <summary>
        /// Collects the auxiliary tier two command sources to add to tier two memento.
        /// </summary>
        /// <returns>
        /// A list of <see cref="InstrumentPanelsAuxiliaryTierTwoCommandSource"/> to add to the instrument panels tier two memento
        /// </returns>
        IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources();
    }
}
