/*
 * Builds the settings panel content for a mode that runs several measurements: Tier 1 sections
 * through CreateModeSettingsPanelViewModelAttributes and Tier 2 popup hosts through
 * CreateModeSettingsTier2. Both methods read the same mode panel, attribute dictionaries and
 * measurement list, and per-measurement settings come only from enabled measurements, each through
 * its IMeasurementSettingsPanelMultipleMeasurements panel. Common Tier 1 attributes (limited
 * configuration change, selected port and personality settings) go either into their own mode
 * section or, when the panel is also a single-measurement panel, to the top of the Measurements
 * section. That mode section links to the Tier 2 host keyed by ModeSettingsString.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MultipleMeasurementsViewModelCreator
        : BaseSettingsPanelViewModelCreator
    {
        /// <summary>
        /// Kept with its multiple-measurement type so the Tier 2 delegate factories can be called
        /// on it; the base class receives the same object.
        /// </summary>
        private readonly IModeSettingsPanelMultipleMeasurements _settingsPanel;

        public MultipleMeasurementsViewModelCreator(IModeSettingsPanelMultipleMeasurements modeSettingPanel, IPinMapService pinMapService)
            : base(modeSettingPanel, pinMapService)
        {
            _settingsPanel = modeSettingPanel;
        }

        /// <summary>
        /// Hands the base class the panel passed to the constructor.
        /// </summary>
        protected override IModeSettingsPanel ModeSettingsPanel => _settingsPanel;

        public override void CreateModeSettingsPanelViewModelAttributes(
            ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            IDeviceCapabilities deviceCapabilities,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
            IEnumerable<IMeasurement> measurements,
            IEnumAttribute<Port> selectedPortAttribute)
        {
            // In single measurement mode, we use strategy where trigger settings for
            // a measurement are displayed only in Tier 1 panel of the measurement
            // and it's inside collapsible section. So we need to skip common with
            // triggering attributes rendering in this case.
            if (_settingsPanel is not IModeSettingsPanelSingleMeasurement)
            {
                // Exactly one of this branch and the single-measurement branch below builds the
                // common attributes, so they appear once in Tier 1.
                CreatePersonalitySectionSettingsPanel(builder, tierOneSettingsPanelBuilder, GetCommonTier1ViewModelAttributes(tierOneSettingsPanelBuilder, _settingsPanel, deviceCapabilities, attributeDictionary, selectedPortAttribute));
            }

            // The trigger section is built for both panel kinds, and it is placed between the mode
            // section and the Measurements section.
            CreateTriggerSection(builder, tierOneSettingsPanelBuilder, attributeDictionary, _settingsPanel);

            // The Measurements section carries the add/remove measurements button, and every item
            // added inside this using block is part of it.
            using (builder.AddSection(Strings.Measurements, null, AddRemoveMeasurementsButton))
            {
                // In single measurement we should rendering common Tier1 attributes in
                // 'Measurements' section instead of dedicating it to 'Personality'.
                if (_settingsPanel is IModeSettingsPanelSingleMeasurement)
                {
                    var commonTier1ViewModelAttributes = GetCommonTier1ViewModelAttributes(tierOneSettingsPanelBuilder, _settingsPanel, deviceCapabilities, attributeDictionary, selectedPortAttribute);
                    // Common attributes get their own block ahead of the per-measurement blocks.
                    using (builder.AddBlock())
                    {
                        foreach (var viewModelAttribute in commonTier1ViewModelAttributes)
                        {
                            builder.AddItem(viewModelAttribute);
                        }
                    }
                }

                // Disabled measurements get no block, and the blocks follow the order of the
                // measurements sequence.
                foreach (var measurement in measurements.Where(x => x.Enabled))
                {
                    CreateMeasurementSettingsPanelViewModelAttributes(
                        tierOneSettingsPanelBuilder,
                        builder,
                        measurement,
                        attributeDictionary,
                        attributeCollectionDictionary);
                }
            }
        }

        /// <summary>
        /// Returns three Tier 2 hosts, keyed by ModeSettingsString, Strings.Measurements and the
        /// de-embedding window title.
        /// </summary>
        public override IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateModeSettingsTier2(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<IMeasurement> measurements)
        {
            var tierTwoItems = new List<IInstrumentPanelsTierTwoListItem>();
            // All list-creator delegates are obtained from the mode panel before any item is
            // added; the trigger one takes no collection dictionary.
            var frequencyAttributeListCreator = _settingsPanel.CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);
            var amplitudeAttributeListCreator = _settingsPanel.CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);
            var bandwidthAttributeListCreator = _settingsPanel.CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);
            var triggerAttributeListCreator = _settingsPanel.CreateTriggerTier2ViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder, attributeDictionary);
            var instrumentAttributeListCreator = _settingsPanel.CreateInstrumentTier2ViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);
            var additionalModeTierTwoListItems = _settingsPanel.CreateAdditionalModeTierTwoListItems(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);

            // Resulting order: Instrument, separator, Frequency, Amplitude, Bandwidth, Trigger,
            // mode-specific extra items, separator, then the items of each enabled measurement.
            AddTierTwoListItemIfNotEmpty(ref tierTwoItems, Strings.InstrumentSection, InstrumentTier2SectionID, instrumentAttributeListCreator);
            // Separators are added unconditionally, whatever the neighbouring helper calls added.
            tierTwoItems.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoSeparator());

            AddTierTwoListItemIfNotEmpty(ref tierTwoItems, Strings.FrequencySection, FrequencyTier2SectionID, frequencyAttributeListCreator);
            AddTierTwoListItemIfNotEmpty(ref tierTwoItems, Strings.AmplitudeSection, AmplitudeTier2SectionID, amplitudeAttributeListCreator);
            AddTierTwoListItemIfNotEmpty(ref tierTwoItems, Strings.BandwidthSection, BandwidthTier2SectionID, bandwidthAttributeListCreator);
            AddTierTwoListItemIfNotEmpty(ref tierTwoItems, Strings.TriggerSection, TriggerTier2SectionID, triggerAttributeListCreator);
            tierTwoItems.AddRange(additionalModeTierTwoListItems);

            tierTwoItems.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoSeparator());

            foreach (var measurement in measurements.Where(x => x.Enabled))
            {
                // Requires each enabled measurement's panel to implement
                // IMeasurementSettingsPanelMultipleMeasurements, because the result of the as-cast
                // is dereferenced directly.
                var measurementTierTwoListItems = (measurement.SettingsPanel as IMeasurementSettingsPanelMultipleMeasurements).CreateTierTwoListItems(tierTwoSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary);
                tierTwoItems.AddRange(measurementTierTwoListItems);
            }

            // The de-embedding host's single item passes the window title for both of its string
            // arguments and is filled by the de-embedding delegate built from the mode panel.
            var deembeddingTier2Item = InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.DeembeddingPopupWindowTitle, Strings.DeembeddingPopupWindowTitle, DeembeddingPopupViewModelAttributeListCreatorDelegate(_settingsPanel, tierTwoSettingsPanelBuilder, attributeDictionary));

            // The Measurements host is built from all measurements, not only the enabled ones,
            // together with the builder's update strategy; the de-embedding host also sets a
            // minimum width of 300.
            return new Dictionary<string, InstrumentPanelsTierTwoHostInformation>
            {
                {
                    ModeSettingsString,
                    new InstrumentPanelsTierTwoHostInformation(tierTwoItems, InstrumentPanelsTierTwoMode.View, ModeSettingsString, null, 600d, -2d, null)
                },
                {
                    Strings.Measurements,
                    new InstrumentPanelsTierTwoHostInformation(
                        new[]
                        {
                            InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.Measurements, Strings.Measurements, CreateMeasurementsViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder.UpdateStrategy, measurements))
                        },
                        isSingleton: false,
                        mode: InstrumentPanelsTierTwoMode.View,
                        hostResourceKey: Strings.Measurements)
                },
                {
                    Strings.DeembeddingPopupWindowTitle,
                    new InstrumentPanelsTierTwoHostInformation(new[] { deembeddingTier2Item },  isSingleton: false, mode: InstrumentPanelsTierTwoMode.View, hostResourceKey: Strings.DeembeddingPopupWindowTitle, minimumWidth: 300)
                }
            };
        }

        /// <summary>
        /// Emits one block per measurement: a header carrying the measurement name, then the Tier 1
        /// attributes of the measurement's multiple-measurement panel, under the same cast
        /// requirement as in Tier 2.
        /// </summary>
        private void CreateMeasurementSettingsPanelViewModelAttributes(
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            ISettingsPanelViewModelAttributeBuilder builder,
            IMeasurement measurement,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            var measurementSettingsPanel = measurement.SettingsPanel as IMeasurementSettingsPanelMultipleMeasurements;
            using (builder.AddBlock())
            {
                // The measurement name is passed for both header arguments.
                CreateSubSectionHeader(builder, measurement.Name, measurement.Name);
                foreach (var viewModelAttribute in measurementSettingsPanel.CreateTier1ViewModelAttributes(tierOneSettingsPanelBuilder, attributeDictionary, attributeCollectionDictionary))
                {
                    builder.AddItem(viewModelAttribute);
                }
            }
        }

        /// <summary>
        /// Creates the mode section titled with ModeName. Its Tier 2 information points at the
        /// ModeSettingsString host together with the panel's PersonalityTier2PanelIdentifier, and
        /// the import-generation-configuration view is attached as extra section content.
        /// </summary>
        private void CreatePersonalitySectionSettingsPanel(
            ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            IEnumerable<IViewModelAttribute> personalitySectionTier1ViewModelAttributes)
        {
            using (builder.AddSection(ModeName, SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(ModeSettingsString, _settingsPanel.PersonalityTier2PanelIdentifier), CreateImportGenerationConfigurationView(tierOneSettingsPanelBuilder)))
            {
                foreach (var viewModelAttribute in personalitySectionTier1ViewModelAttributes)
                {
                    builder.AddItem(viewModelAttribute);
                }
            }
        }

        private System.Windows.FrameworkElement CreateImportGenerationConfigurationView(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder)
        {
            // The builder supplies the instrument view model to the factory lambda, which wraps it
            // in the import view model.
            return tierOneSettingsPanelBuilder.CreateSettingsPanelCustomView<ImportGenerationConfigurationView, ImportGenerationConfigurationViewModel>(instrumentViewModel => new ImportGenerationConfigurationViewModel(instrumentViewModel));
        }

        /// <summary>
        /// Collects the common attributes in display order: limited configuration change, the
        /// selected port with its de-embedding Tier 2 button, then personality attributes. Callers
        /// pass _settingsPanel as settingsPanel, so all three come from the same panel.
        /// </summary>
        private IEnumerable<IViewModelAttribute> GetCommonTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, IModeSettingsPanel settingsPanel, IDeviceCapabilities deviceCapabilities, Dictionary<string, IDriverAttribute> attributeDictionary, IEnumAttribute<Port> selectedPortAttribute)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            var limitedConfigurationChangeViewModelAttribute = _settingsPanel.CreateLimitedConfigurationChangeViewModelAttribute(tierOneSettingsPanelBuilder, attributeDictionary);
            var selectedPortViewModelAttributes = CreateSelectedPortAttributeWithDeembeddingTierTwoButton(tierOneSettingsPanelBuilder, settingsPanel, deviceCapabilities, selectedPortAttribute, attributeDictionary);

            viewModelAttributes.AddRange(limitedConfigurationChangeViewModelAttribute);
            viewModelAttributes.AddRange(selectedPortViewModelAttributes);
            viewModelAttributes.AddRange(_settingsPanel.CreatePersonalityTier1ViewModelAttributes(tierOneSettingsPanelBuilder, attributeDictionary));

            return viewModelAttributes;
        }
    }
}
