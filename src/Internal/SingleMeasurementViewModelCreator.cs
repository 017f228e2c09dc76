/*
 * Builds settings panel content for a single-measurement mode, taking only the first enabled
 * measurement into account. CreateModeSettingsPanelViewModelAttributes writes the tier-one layout
 * into a builder: a trigger section, then a Measurements section with a common-controls block
 * followed by category blocks. CreateModeSettingsTier2 returns tier-two host descriptions keyed by
 * the mode settings string, the Measurements title and the de-embedding popup title. Both methods
 * query the same mode settings panel and the same measurement panel, so tier-one headers and
 * tier-two list items share section IDs. Sections with no attributes are skipped on both tiers,
 * except frequency, amplitude and trigger on tier two.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
  internal sealed class SingleMeasurementViewModelCreator : BaseSettingsPanelViewModelCreator
  {
    /// <summary>
    /// Tier-two section IDs defined locally, unlike the frequency, amplitude, bandwidth, trigger
    /// and instrument IDs. The trace ID also links the tier-one trace block header to its tier-two
    /// panel.
    /// </summary>
    private const string SpanTier2SectionID = "RFSigAn_Span";
    private const string TraceTier2SectionID = "RFSigAn_Trace";

    /// <summary>
    /// Kept as the single-measurement interface so its specific creation methods can be called. The
    /// same object is handed to the base constructor.
    /// </summary>
    private readonly IModeSettingsPanelSingleMeasurement _settingsPanel;
    public SingleMeasurementViewModelCreator(IModeSettingsPanelSingleMeasurement modeSettingPanel, IPinMapService pinMapService) :
      base(modeSettingPanel, pinMapService)
    {
      _settingsPanel = modeSettingPanel;
    }

    protected override IModeSettingsPanel ModeSettingsPanel => _settingsPanel;

    /// <summary>
    /// Fills the tier-one panel. The trigger section is always written; the Measurements section
    /// stays empty apart from its add/remove button when no measurement is enabled.
    /// </summary>
    public override void CreateModeSettingsPanelViewModelAttributes(
      ISettingsPanelViewModelAttributeBuilder builder,
      ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
      IDeviceCapabilities deviceCapabilities,
      Dictionary<string, IDriverAttribute> attributeDictionary,
      Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
      IEnumerable<IMeasurement> measurements,
      IEnumAttribute<Port> selectedPortAttribute)
    {
      CreateTriggerSection(builder, tierOneSettingsPanelBuilder, attributeDictionary, _settingsPanel);

      // The using scope closes the section even on the early return below.
      using (builder.AddSection(Resources.Strings.Measurements, null, AddRemoveMeasurementsButton))
      {
        var enabledMeasurements = measurements.Where(x => x.Enabled);
        if (!enabledMeasurements.Any())
        {
          return;
        }

        // Any enabled measurements after the first are ignored.
        var measurement = enabledMeasurements.First();
        var singleMeasurement = measurement.SettingsPanel as IMeasurementSettingsPanelSingleMeasurement;

        // Materialised as a list so the selected-port attributes and, when the feature toggle is
        // on, the common tier-one attributes can be appended.
        var tier1AttributesForCommonControl = _settingsPanel.CreateLimitedConfigurationChangeViewModelAttribute(
          tierOneSettingsPanelBuilder,
          attributeDictionary).ToList();
        var selectedPortViewModelAttribute = CreateSelectedPortAttributeWithDeembeddingTierTwoButton(
          tierOneSettingsPanelBuilder,
          _settingsPanel,
          deviceCapabilities,
          selectedPortAttribute,
          attributeDictionary);

        tier1AttributesForCommonControl.AddRange(selectedPortViewModelAttribute);
        // The common tier-one attributes join the first block only when this toggle is enabled.
        if (IFRFSigAnFeatureToggles.AreRFmxSM2FeaturesEnabled)
        {
          tier1AttributesForCommonControl.AddRange(_settingsPanel.CreateCommonTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary));
        }

        var tier1ViewModelAttributesForFrequency = _settingsPanel.CreateFrequencyTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary,
          singleMeasurement);

        var tier1ViewModelAttributesForAmplitude = _settingsPanel.CreateAmplitudeTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary,
          singleMeasurement);

        var tier1ViewModelAttributesForBandwidth = _settingsPanel.CreateBandwidthTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary,
          singleMeasurement);

        var tier1ViewModelAttributesForTrace = _settingsPanel.CreateTraceTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary,
          singleMeasurement);

        // Measurement-setup attributes come from the measurement's own panel rather than the mode
        // panel, and they also receive the repeated-attribute collections.
        var tier1ViewModelAttributesForMeasurement = singleMeasurement.CreateMeasurementSetupTier1ViewModelAttributes(
          tierOneSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary);

        // The first block is headed by the measurement name and passes an empty tier-two
        // identifier, unlike the category blocks, which pass their section ID. It is added even if
        // the list is empty.
        using (builder.AddBlock())
        {
          CreateSubSectionHeader(builder, measurement.Name, string.Empty);
          tier1AttributesForCommonControl.ForEach(builder.AddItem);
        }

        // Category blocks follow in the order frequency, amplitude, bandwidth, trace, measurement
        // setup; each is dropped when its list is empty.
        CreateCategoryBlockViewModelAttributes(
          builder,
          Resources.Strings.FrequencySection,
          ModeSettingsString,
          FrequencyTier2SectionID,
          tier1ViewModelAttributesForFrequency);

        CreateCategoryBlockViewModelAttributes(
          builder,
          Resources.Strings.AmplitudeSection,
          ModeSettingsString,
          AmplitudeTier2SectionID,
          tier1ViewModelAttributesForAmplitude);

        CreateCategoryBlockViewModelAttributes(
          builder,
          Resources.Strings.BandwidthSection,
          ModeSettingsString,
          BandwidthTier2SectionID,
          tier1ViewModelAttributesForBandwidth);

        CreateCategoryBlockViewModelAttributes(
          builder,
          Resources.Strings.TraceSection,
          ModeSettingsString,
          TraceTier2SectionID,
          tier1ViewModelAttributesForTrace);

        // Measurement setup uses the measurement name as its tier-two identifier instead of a
        // section constant.
        CreateCategoryBlockViewModelAttributes(
          builder,
          Resources.Strings.MeasurementSetupSection,
          ModeSettingsString,
          measurement.Name,
          tier1ViewModelAttributesForMeasurement);
      }
    }

    /// <summary>
    /// Builds the tier-two hosts. The mode settings list stays empty when no measurement is
    /// enabled, but all three hosts are still returned.
    /// </summary>
    public override IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateModeSettingsTier2(
      ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
      Dictionary<string, IDriverAttribute> attributeDictionary,
      Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
      IEnumerable<IMeasurement> measurements)
    {
      var tier2ListItemsForMainModeSettings = new List<IInstrumentPanelsTierTwoListItem>();

      var enabledMeasurements = measurements.Where(x => x.Enabled);
      if (enabledMeasurements.Any())
      {
        var singleMeasurement = enabledMeasurements.First().SettingsPanel as IMeasurementSettingsPanelSingleMeasurement;

        // These calls return delegates rather than attribute lists. Sections passed to
        // AddTierTwoInstrumentPanelsIfNotEmpty have their delegate invoked once there to test for
        // content, and the delegate itself is stored in the list item.
        var frequencyViewModelAttributeCreator = _settingsPanel.CreateFrequencyTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary,
          singleMeasurement);
        var spanViewModelAttributeCreator = _settingsPanel.CreateSpanTier2ViewModelAttributeListCreatorDelegate(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary,
          singleMeasurement);
        var amplitudeViewModelAttributeCreator = _settingsPanel.CreateAmplitudeTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary,
          singleMeasurement);
        var bandwidthViewModelAttributeCreator = _settingsPanel.CreateBandwidthTier2ViewModelAttributeListCreatorDelegateForSingleMeasurement(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary,
          singleMeasurement);
        var traceViewModelAttributeCreator = _settingsPanel.CreateTraceTier2ViewModelAttributeListCreatorDelegate(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary,
          singleMeasurement);
        var triggerViewModelAttributeCreator = _settingsPanel.CreateTriggerTier2ViewModelAttributeListCreatorDelegate(
          tierTwoSettingsPanelBuilder, attributeDictionary);
        var instrumentViewModelAttributeCreator = _settingsPanel.CreateInstrumentTier2ViewModelAttributeListCreatorDelegate(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary);

        var tier2ListItemsForMeasurement = singleMeasurement.CreateMeasurementTier2ListItems(
          tierTwoSettingsPanelBuilder,
          attributeDictionary,
          attributeCollectionDictionary);

        // The resulting order is instrument (if non-empty), separator, frequency, span (if
        // non-empty), amplitude, bandwidth and trace (each if non-empty), trigger, separator, then
        // the measurement's own items. Frequency, amplitude and trigger are added without an
        // emptiness check.
        AddTierTwoInstrumentPanelsIfNotEmpty(
          ref tier2ListItemsForMainModeSettings,
          Resources.Strings.InstrumentSection,
          InstrumentTier2SectionID,
          instrumentViewModelAttributeCreator);

        tier2ListItemsForMainModeSettings.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoSeparator());
        tier2ListItemsForMainModeSettings.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Resources.Strings.FrequencySection, FrequencyTier2SectionID, frequencyViewModelAttributeCreator));

        AddTierTwoInstrumentPanelsIfNotEmpty(
          ref tier2ListItemsForMainModeSettings,
          Resources.Strings.SpanSection,
          SpanTier2SectionID,
          spanViewModelAttributeCreator);

        tier2ListItemsForMainModeSettings.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Resources.Strings.AmplitudeSection, AmplitudeTier2SectionID, amplitudeViewModelAttributeCreator));

        AddTierTwoInstrumentPanelsIfNotEmpty(
          ref tier2ListItemsForMainModeSettings,
          Resources.Strings.BandwidthSection,
          BandwidthTier2SectionID,
          bandwidthViewModelAttributeCreator);

        AddTierTwoInstrumentPanelsIfNotEmpty(
          ref tier2ListItemsForMainModeSettings,
          Resources.Strings.TraceSection,
          TraceTier2SectionID,
          traceViewModelAttributeCreator);

        tier2ListItemsForMainModeSettings.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Resources.Strings.TriggerSection, TriggerTier2SectionID, triggerViewModelAttributeCreator));
        tier2ListItemsForMainModeSettings.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoSeparator());
        tier2ListItemsForMainModeSettings.AddRange(tier2ListItemsForMeasurement);
      }

      // The de-embedding and Measurements sections are built whether or not any measurement is
      // enabled. The Measurements delegate receives the full measurement list, not only the
      // enabled ones.
      var deembeddingPopupTier2Section = InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
        Resources.Strings.DeembeddingPopupWindowTitle,
        Resources.Strings.DeembeddingPopupWindowTitle,
        DeembeddingPopupViewModelAttributeListCreatorDelegate(_settingsPanel, tierTwoSettingsPanelBuilder, attributeDictionary));
      var measurementsTier2Section = InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
        Resources.Strings.Measurements,
        Resources.Strings.Measurements,
        CreateMeasurementsViewModelAttributeListCreatorDelegate(tierTwoSettingsPanelBuilder.UpdateStrategy, measurements));
      // Each key matches the title passed to its host. The mode settings host uses the constructor
      // overload without the boolean argument.
      return new Dictionary<string, InstrumentPanelsTierTwoHostInformation>()
      {
        {
          ModeSettingsString,
          new InstrumentPanelsTierTwoHostInformation(
            tier2ListItemsForMainModeSettings,
            InstrumentPanelsTierTwoMode.Mode,
            ModeSettingsString,
            null,
            600,
            -2,
            null)
        },
        {
          Resources.Strings.Measurements,
          new InstrumentPanelsTierTwoHostInformation(
            measurementsTier2Section.ToEnumerable(),
            false,
            InstrumentPanelsTierTwoMode.Mode,
            Resources.Strings.Measurements,
            null,
            -2,
            -2,
            null)
        },
        {
          Resources.Strings.DeembeddingPopupWindowTitle,
          new InstrumentPanelsTierTwoHostInformation(
            deembeddingPopupTier2Section.ToEnumerable(),
            false,
            InstrumentPanelsTierTwoMode.Mode,
            Resources.Strings.DeembeddingPopupWindowTitle,
            null,
            -2,
            300,
            null)
        }
      };
    }

    /// <summary>
    /// Writes one titled block of tier-one items, or nothing at all when the list is empty. The
    /// header receives the tier-two identifier so it can refer to the matching tier-two panel. The
    /// list is enumerated twice, once by Any and once by the loop, so lazy sequences are evaluated
    /// twice.
    /// </summary>
    private void CreateCategoryBlockViewModelAttributes(
      ISettingsPanelViewModelAttributeBuilder builder,
      string displayName,
      string tierTwoGroupIdentifier,
      string tierTwoSelectedItemUniqueIdentifier,
      IEnumerable<IViewModelAttribute> categoryTier1ControlsViewModelAttributes)
    {
      if (!categoryTier1ControlsViewModelAttributes.Any())
      {
        return;
      }

      using (builder.AddBlock())
      {
        CreateSubSectionHeader(
          builder,
          displayName,
          tierTwoSelectedItemUniqueIdentifier);

        foreach (var viewModelAttribute in categoryTier1ControlsViewModelAttributes)
        {
          builder.AddItem(viewModelAttribute);
        }
      }
    }

    /// <summary>
    /// Runs the delegate once and materialises its result to decide whether to add the panel. When
    /// the panel is added, the list item keeps the delegate, not the computed attributes, so they
    /// can be produced again later. For example, a span delegate yielding no attributes leaves no
    /// Span entry in the list.
    /// </summary>
    private void AddTierTwoInstrumentPanelsIfNotEmpty(
      ref List<IInstrumentPanelsTierTwoListItem> tier2ListItems,
      string panelDisplayName,
      string tierTwoSelectedItemUniqueIdentifier,
      ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
    {
      var viewModelAttributes = viewModelAttributeListCreator().ToList();
      if (viewModelAttributes.Any())
      {
        tier2ListItems.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(panelDisplayName, tierTwoSelectedItemUniqueIdentifier, viewModelAttributeListCreator));
      }
    }
  }
}
