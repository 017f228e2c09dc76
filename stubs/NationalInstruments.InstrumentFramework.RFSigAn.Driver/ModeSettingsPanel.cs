// Stand-in for the driver layer's settings panel of the spectrum analysis mode: the port, the centre frequency,
// span and reference level, the trigger, the carriers, the list of acquisitions, the limit line, the reference level
// from the peak, the reference waveform and the de-embedding table, in the panel and in the tier-two items, each
// through the plug-in's settings panel builders.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Shows the mode's settings; the resolution bandwidth follows the span, so the mode has no bandwidth settings.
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
        /// Adds the trigger section, whose header holds the trigger type and the force trigger, the mode's only trigger
        /// settings.
        /// </summary>
        public void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction)
        {
            createTriggerHeaderSectionAction((IEnumAttribute<long>)attributeDictionary[SpecAn.TriggerType], (IBooleanAttribute)attributeDictionary[SpecAn.ForceTrigger]).Dispose();
        }

        /// <summary>
        /// Opens the de-embedding popup, which loads an S2P file into the active table of the selected port, and lists
        /// the active table.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateDeembeddingViewModelAttributeList(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            tierTwoSettingsPanelBuilder.CreateDeembeddingPopup((IEnumAttribute<Port>)attributeDictionary[SpecAn.SelectedPorts], (IEnumAttribute<string>)attributeDictionary[SpecAn.DeembeddingTable], true);
            return tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.DeembeddingTable }, attributeDictionary);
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
        /// Lists the trigger type in a trigger group.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, new Dictionary<string, IList<string>> { { "Trigger", new[] { SpecAn.TriggerType } } });
        }

        /// <summary>
        /// Creates the carriers' tree, whose root shows the number of carriers; the list of acquisitions, a frequency
        /// and a reference level per row; and the reference waveform, whose popup loads it.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new[]
            {
                tierTwoSettingsPanelBuilder.CreateRepeatedCapabilityUI("Carriers", "Carriers", new[] { attributeCollectionDictionary[SpecAn.CarrierIndex] }, () => new[] { tierTwoSettingsPanelBuilder.CreateCountViewModelAttributeFromCollection(SpecAn.CarrierIndex, attributeCollectionDictionary) }),
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem("List", "RFSigAn_List", () => tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(
                    "List",
                    tierTwoSettingsPanelBuilder.CreateListModeControlViewModelAttributes(ListModeControlColumnParametersFactory.CreateListModeControlColumnParameters(new[] { SpecAn.ListFrequencies, SpecAn.ListReferenceLevels }, attributeDictionary)))),
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem("Reference Waveform", "RFSigAn_ReferenceWaveform", () =>
                {
                    tierTwoSettingsPanelBuilder.CreateReferenceWaveformPopup(attributeDictionary[SpecAn.ReferenceWaveformFile], attributeDictionary[SpecAn.ReferenceWaveformIdleDurationPresent], attributeDictionary[SpecAn.ReferenceWaveformSignalType], attributeDictionary[SpecAn.ReferenceWaveformDownload]);
                    return tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.ReferenceWaveformFile, SpecAn.ReferenceWaveformIdleDurationPresent, SpecAn.ReferenceWaveformSignalType }, attributeDictionary);
                }),
            };
        }

        /// <summary>
        /// Returns whether the session has loaded a table into the active de-embedding table of the selected port.
        /// </summary>
        public BooleanAttribute GetDeembeddingAppliedAttribute(IDictionary<string, IDriverAttribute> attributeDictionary)
        {
            return (BooleanAttribute)attributeDictionary[SpecAn.DeembeddingApplied];
        }

        /// <summary>
        /// Creates the button that sets the reference level from the peak; the button is the plug-in's action visual,
        /// which the panel gives the action when it first shows it.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            var referenceLevelFromPeak = (ActionAttribute)attributeDictionary[SpecAn.ReferenceLevelFromPeak];
            referenceLevelFromPeak.CustomVisualStrategy ??= new ActionAttributeCustomVisualStrategy(referenceLevelFromPeak);
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { new[] { SpecAn.ReferenceLevelFromPeak } }, attributeDictionary);
        }

        /// <summary>
        /// Lists the centre frequency and span, then the number of carriers and the selected carrier's settings.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.CenterFrequency, SpecAn.Span }, attributeDictionary)
                .Concat(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(SpecAn.CarrierIndex, attributeCollectionDictionary));
        }

        /// <summary>
        /// Lists the reference level and the limit line, which the array editor shows.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { SpecAn.ReferenceLevel, SpecAn.LimitLine }, attributeDictionary);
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
