// Stand-in for the driver layer's settings panel of the spectrum analysis mode: the port, the centre frequency,
// span and reference level, in the panel and in the tier-two items.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Shows the mode's settings; the mode has no trigger, bandwidth or de-embedding settings.
    /// </summary>
    public sealed class ModeSettingsPanel : IModeSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Creates the panel of the mode named <paramref name="modeName"/>.
        /// </summary>
        public ModeSettingsPanel(string modeName)
        {
            this.ModeName = modeName;
        }

        /// <inheritdoc />
        public string ModeName { get; }

        /// <summary>
        /// Gets the identifier of the frequency item, which the mode's section opens.
        /// </summary>
        public string PersonalityTier2PanelIdentifier => "RFSigAn_Frequency";

        /// <summary>
        /// Creates the selected port row.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateInstrumentTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { new[] { SpecAn.SelectedPorts } }, attributeDictionary);
        }

        /// <summary>
        /// Adds nothing: the mode has no trigger settings.
        /// </summary>
        public void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction)
        {
        }

        /// <summary>
        /// Creates none: the device has no de-embedding.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateDeembeddingViewModelAttributeList(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return Enumerable.Empty<IViewModelAttribute>();
        }

        /// <summary>
        /// Creates the centre frequency as the section header, then the span and reference level rows.
        /// </summary>
        public (IViewModelAttribute, IEnumerable<IViewModelAttribute>) CreateSignalTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return (tierOneSettingsPanelBuilder.CreateHeaderViewModelAttributeFromTag(SpecAn.CenterFrequency, attributeDictionary),
                    tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { new[] { SpecAn.Span }, new[] { SpecAn.ReferenceLevel } }, attributeDictionary));
        }

        /// <summary>
        /// Creates none: every setting can be changed.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateLimitedConfigurationChangeViewModelAttribute(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return Enumerable.Empty<IViewModelAttribute>();
        }

        /// <summary>
        /// Lists the selected port.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateInstrumentTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.SelectedPorts }, attributeDictionary);
        }

        /// <summary>
        /// Lists nothing: the mode has no trigger settings.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return () => Enumerable.Empty<IViewModelAttribute>();
        }

        /// <summary>
        /// Creates none: the mode's settings all fit the standard items.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return Enumerable.Empty<IInstrumentPanelsTierTwoListItem>();
        }

        /// <summary>
        /// Returns an attribute that is not available: the device has no de-embedding.
        /// </summary>
        public BooleanAttribute GetDeembeddingAppliedAttribute(IDictionary<string, IDriverAttribute> attributeDictionary)
        {
            var deembeddingApplied = new BooleanAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.Default, new HelpSource(), false, bool.TrueString, bool.FalseString);
            deembeddingApplied.MarkNotAvailable();
            return deembeddingApplied;
        }

        /// <summary>
        /// Creates none: the mode's settings are in the signal section.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return Enumerable.Empty<IViewModelAttribute>();
        }

        /// <summary>
        /// Lists the centre frequency and span.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.CenterFrequency, SpecAn.Span }, attributeDictionary);
        }

        /// <summary>
        /// Lists the reference level.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.ReferenceLevel }, attributeDictionary);
        }

        /// <summary>
        /// Lists nothing: the resolution bandwidth follows the span.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => Enumerable.Empty<IViewModelAttribute>();
        }
    }
}
