/*
 * Builds the settings-panel content for one mode. Derived classes supply the mode panel through
 * ModeSettingsPanel and implement the abstract tier-one and tier-two builders; this base adds
 * shared pieces such as the signal and trigger sections, sub-section headers, tier-two list items
 * and the measurements popup. Three styles are loaded once per type from a shared resource
 * dictionary. The measurements button is created lazily and reused. The deembedding button is
 * reset and possibly recreated each time the selected-port attribute is built, so
 * CollectAuxiliaryTierTwoCommandSources reflects whichever port build ran last. Popup and
 * deembedding content are built lazily by delegates that rebuild on every invocation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document.Design;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BaseSettingsPanelViewModelCreator : ISettingsPanelViewModelCreator
    {
        #region Styles

        /// <summary>
        /// Static fields initialize once per type, on first use. The styles below are read by key
        /// from this dictionary; a value of another type under one of these keys would make the
        /// cast throw during type initialization.
        /// </summary>
        private static readonly ResourceDictionary _rFSigAnResourceDictionary = RFSigAnResources.GetReference();
        private static readonly Style _measurementsButtonTier1Style = (Style)_rFSigAnResourceDictionary["MeasurementsButtonTier1Style"];
        private static readonly Style _deembeddingTierTwoButtonStyle = (Style)_rFSigAnResourceDictionary["DeembeddingTierTwoButtonStyle"];
        private static readonly Style _settingsPanelSectionHeaderControlStyle = (Style)_rFSigAnResourceDictionary["SettingsPanelSectionHeaderControlStyle"];

        #endregion

        #region Constants

        /// <summary>
        /// Identifiers for tier-two sections. CreateTriggerSection uses the trigger ID, and the
        /// instrument ID is internal so code outside derived classes can reach it too.
        /// </summary>
        protected const string FrequencyTier2SectionID = "RFSigAn_Frequency";
        protected const string AmplitudeTier2SectionID = "RFSigAn_Amplitude";
        protected const string BandwidthTier2SectionID = "RFSigAn_Bandwidth";
        protected const string TriggerTier2SectionID = "RFSigAn_Trigger";
        internal const string InstrumentTier2SectionID = "RFSigAn_Instrument";

        #endregion


        #region Fields

        /// <summary>
        /// Created on first read of AddRemoveMeasurementsButton and kept for the life of this
        /// instance.
        /// </summary>
        private FrameworkElement _addRemoveMeasurementsButton;
        /// <summary>
        /// Null unless the most recent CreateSelectedPortAttributeWithDeembeddingTierTwoButton call
        /// produced a button.
        /// </summary>
        private ShellToolBarButton _deembeddingTierTwoButton;

        private readonly IPinMapService _pinMapService;

        #endregion

        #region Properties

        /// <summary>
        /// Every caller gets the same lazily built button, so ChangeMeasurementsButtonEnabledState
        /// reaches the instance already handed out by CollectAuxiliaryTierTwoCommandSources. It
        /// starts disabled until it is enabled explicitly.
        /// </summary>
        protected FrameworkElement AddRemoveMeasurementsButton
        {
            get
            {
                if (_addRemoveMeasurementsButton == null)
                {
                    _addRemoveMeasurementsButton =
                        new ShellButton
                        {
                            Style = _measurementsButtonTier1Style,
                            IsEnabled = false
                        };
                }

                return _addRemoveMeasurementsButton;
            }
        }

        /// <summary>
        /// The constructor reads only ModeName from its panel argument, so derived classes must
        /// expose the panel here for the instrument and signal section builders.
        /// </summary>
        protected abstract IModeSettingsPanel ModeSettingsPanel { get; }

        /// <summary>
        /// Built as the mode name plus " Settings", for example "Spectrum" becomes "Spectrum
        /// Settings". It is used as the section title and as the group for tier-two information.
        /// </summary>
        protected string ModeSettingsString { get; private set; }

        protected string ModeName { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// modeSettingsPanel is dereferenced immediately, so it must not be null. The pin map
        /// service is stored only for the deembedding availability check.
        /// </summary>
        public BaseSettingsPanelViewModelCreator(IModeSettingsPanel modeSettingsPanel, IPinMapService pinMapService)
        {
            ModeName = modeSettingsPanel.ModeName;
            ModeSettingsString = ModeName + " Settings";
            _pinMapService = pinMapService;
        }

        #endregion

        #region Public Methods

        public void ChangeMeasurementsButtonEnabledState(bool isEnabled)
        {
            AddRemoveMeasurementsButton.IsEnabled = isEnabled;
        }

        public abstract void CreateModeSettingsPanelViewModelAttributes(
            ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            IDeviceCapabilities deviceCapabilities,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
            IEnumerable<IMeasurement> enabledMeasurements,
            IEnumAttribute<Port> selectedPortAttribute);

        /// <summary>
        /// Passes the work of building tier-one instrument attributes to the mode panel and pairs
        /// the result with the mode settings string as the section title.
        /// </summary>
        public SettingsPanelInstrumentSectionInformation GetSettingsPanelInstrumentSectionInformation(ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            var tier1ViewModelAttribute = ModeSettingsPanel.CreateInstrumentTier1ViewModelAttributes(
                tierOneSettingsPanelBuilder, attributeDictionary);

            return new SettingsPanelInstrumentSectionInformation(tier1ViewModelAttribute, ModeSettingsString);
        }

        public abstract IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateModeSettingsTier2(
            ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<IMeasurement> enabledMeasurements);

        /// <summary>
        /// Nothing is built here; each invocation of the returned delegate builds fresh measurement
        /// popup content from the captured strategy and measurements.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateMeasurementsViewModelAttributeListCreatorDelegate(
            IAttributeUpdateStrategy updateStrategy, IEnumerable<IMeasurement> measurements)
        {
            return new ViewModelAttributeListCreatorDelegate(() => CreateMeasurementAuxiliaryViewModel(updateStrategy, measurements));
        }

        /// <summary>
        /// The measurements entry is always first. The deembedding entry is appended only while the
        /// last port build left a button in the field.
        /// </summary>
        public IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources()
        {
            var returnList = new List<InstrumentPanelsAuxiliaryTierTwoCommandSource>
            {
                new InstrumentPanelsAuxiliaryTierTwoCommandSource(AddRemoveMeasurementsButton as ICommandSource,
                 Strings.Measurements, Strings.Measurements)
            };

            if (_deembeddingTierTwoButton != null)
            {
                returnList.Add(new InstrumentPanelsAuxiliaryTierTwoCommandSource(
                    _deembeddingTierTwoButton, Strings.DeembeddingPopupWindowTitle, Strings.DeembeddingPopupWindowTitle));
            }

            return returnList;
        }

        public void CreateSettingsPanelSignalSection(ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            //Only one section header control can exist per section builder
            var (sectionHeaderControlViewModelAttribute, firstSubSectionViewModelAttributes) =
                ModeSettingsPanel.CreateSignalTier1ViewModelAttributes(tierOneSettingsPanelBuilder, attributeDictionary);
            // Whichever branch runs, the section builder ends up here so the using block below can
            // close the section.
            IDisposable sectionBuilder;
            // With no header control and no sub-section attributes, the method returns without
            // adding anything, so an empty signal section is never opened.
            if (sectionHeaderControlViewModelAttribute == null)
            {
                if (!firstSubSectionViewModelAttributes.Any())
                {
                    return;
                }
                
                sectionBuilder = builder.AddSection(Strings.SignalSection);
            }
            else
            {
                // The header control is given the shared section-header style before it becomes
                // the section's header content.
                var signalSectionViewContent = sectionHeaderControlViewModelAttribute.GetViewModelControlForSettingsPanel();
                signalSectionViewContent.Style = _settingsPanelSectionHeaderControlStyle;
                sectionBuilder = builder.AddSection(Strings.SignalSection, signalSectionViewContent);
            }

            // Disposing the builder ends the section, so the items must be added inside this
            // block.
            using (sectionBuilder) //End Signal Section
            {
                //Add the reference level controls if they exist
                foreach (var modeViewModelAttribute in firstSubSectionViewModelAttributes)
                {
                    builder.AddItem(modeViewModelAttribute);
                }
            }
        }

        /// <summary>
        /// Adds one read-only, plain-text row that shows displayName with its label hidden. The row
        /// is linked to a tier-two panel only when the identifier is neither null nor empty;
        /// otherwise a plain row is added.
        /// </summary>
        protected void CreateSubSectionHeader(ISettingsPanelViewModelAttributeBuilder builder, string displayName, string tierTwoSelectedItemUniqueIdentifier)
        {
            var tierTwoInformation = SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(
                ModeSettingsString, tierTwoSelectedItemUniqueIdentifier, new HelpSource());
            var rowLayoutInformation = SettingsPanelRowTemplates.SubSectionHeaderRowLayoutInformation;
            using (string.IsNullOrEmpty(tierTwoSelectedItemUniqueIdentifier)
                ? builder.AddRow(rowLayoutInformation)
                : builder.AddRow(rowLayoutInformation, tierTwoInformation))
            {
                var subSectionHeaderViewModelAttribute = AttributeFactory.CreateStringAttribute(
                        AttributeAccessBehavior.AlwaysReadOnly,
                        UpdateBehavior.UpdateOnValueChanged,
                        new HelpSource(),
                        displayName)
                    .CreateReadOnlyStringViewModelAttribute(builder.AttributeUpdater, builder.Parent,
                        string.Empty, StringControlType.DisplayAsPlainText, ViewModelAttributeOptions.InvisibleLabelHeader);
                builder.AddItem(subSectionHeaderViewModelAttribute);
            }
        }

        /// <summary>
        /// Invokes the creator once to test for content and adds nothing when it yields no
        /// attributes. The stored item keeps the same delegate, so its attributes are built again
        /// later whenever it is invoked.
        /// </summary>
        protected void AddTierTwoListItemIfNotEmpty(ref List<IInstrumentPanelsTierTwoListItem> tier2ListItems,
            string panelDisplayName, string tierTwoSelectedItemUniqueIdentifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
        {
            if (!viewModelAttributeListCreator.Invoke().Any())
            {
                return;
            }

            tier2ListItems.Add(InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                panelDisplayName, tierTwoSelectedItemUniqueIdentifier, viewModelAttributeListCreator));
        }

        /// <summary>
        /// Deferred: each invocation asks the mode panel for its deembedding attributes and copies
        /// them into a new list.
        /// </summary>
        protected ViewModelAttributeListCreatorDelegate DeembeddingPopupViewModelAttributeListCreatorDelegate(IModeSettingsPanel settingsPanel,
            ITierTwoSettingsPanelBuilder settingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return new ViewModelAttributeListCreatorDelegate(
                () =>
                {
                    var deembeddingViewModelAttributeList = new List<IViewModelAttribute>();

                    deembeddingViewModelAttributeList.AddRange(settingsPanel.CreateDeembeddingViewModelAttributeList(settingsPanelBuilder, attributeDictionary));

                    return deembeddingViewModelAttributeList;
                });
        }

        /// <summary>
        /// Clears the previous button first so a stale one cannot survive a build whose conditions
        /// now fail. A non-viewable port attribute yields an empty list and no button. A button is
        /// attempted only when the pin map service is active and the device supports deembedding,
        /// and it can still stay null, in which case null is passed to the builder. The port
        /// attribute must also implement IDriverAttribute, or the cast throws.
        /// </summary>
        protected List<IViewModelAttribute> CreateSelectedPortAttributeWithDeembeddingTierTwoButton(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            IModeSettingsPanel settingsPanel, IDeviceCapabilities deviceCapabilities, IEnumAttribute<Port> selectedPortAttribute, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            _deembeddingTierTwoButton = null;

            var viewModelAttributes = new List<IViewModelAttribute>();

            if (!selectedPortAttribute.Viewable)
            {
                return viewModelAttributes;
            }

            if (_pinMapService.IsActive && deviceCapabilities.DeembeddingSupported)
            {
                CreateDeembeddingTierTwoButton(tierOneSettingsPanelBuilder, settingsPanel, attributeDictionary);
            }

            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateSelectedPortAttributeWithDeembeddingTierTwoButton(_deembeddingTierTwoButton, (IDriverAttribute)selectedPortAttribute));

            return viewModelAttributes;
        }

        /// <summary>
        /// The trigger tier-two information is created once and captured. The mode panel calls back
        /// with the trigger-type and force-trigger attributes, and the callback opens the trigger
        /// section with a custom header view built from them.
        /// </summary>
        protected void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IModeSettingsPanel modeSettingsPanel)
        {
            var triggerSettingsPanelGroupTierTwoInformation = SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(
                ModeSettingsString, TriggerTier2SectionID);

            modeSettingsPanel.CreateTriggerSection(builder, tierOneSettingsPanelBuilder, attributeDictionary,
                (triggerTypeAttribute, forceTriggerAttribute) =>
                builder.AddSection(Strings.TriggerSection, triggerSettingsPanelGroupTierTwoInformation,
                CreateTriggerHeaderView(tierOneSettingsPanelBuilder, triggerTypeAttribute, forceTriggerAttribute)));
                    //Create CustomView for Tier1 trigger section here
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The view model factory is deferred until the builder supplies the instrument view model,
        /// then receives the two trigger attributes captured here.
        /// </summary>
        private FrameworkElement CreateTriggerHeaderView(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, IEnumAttribute<long> triggerTypeAttribute,
            IBooleanAttribute forceTriggerAttribute)
        {
            Func<IInstrumentViewModel, TriggerHeaderViewModel> createTriggerHeaderViewModel = instrumentViewModel
                => new(instrumentViewModel, triggerTypeAttribute, forceTriggerAttribute);

            return tierOneSettingsPanelBuilder
                .CreateSettingsPanelCustomView<TriggerHeaderView, TriggerHeaderViewModel>(
                    createTriggerHeaderViewModel);
        }

        /// <summary>
        /// Leaves the field null when the deembedding-applied attribute is unavailable. Otherwise
        /// the button's view model builds its action list each time the button loads and is
        /// disposed when the button unloads.
        /// </summary>
        private void CreateDeembeddingTierTwoButton(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, IModeSettingsPanel settingsPanel, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            var deembeddingAppliedAttribute = settingsPanel.GetDeembeddingAppliedAttribute(attributeDictionary);
            if (!deembeddingAppliedAttribute.Available)
            {
                return;
            }
            var deembeddingViewModelAttribute = new DeembeddingButtonViewModel(deembeddingAppliedAttribute);
            _deembeddingTierTwoButton = new ShellToolBarButton { DataContext = deembeddingViewModelAttribute, Style = _deembeddingTierTwoButtonStyle };
            _deembeddingTierTwoButton.Loaded += (sender, args) => deembeddingViewModelAttribute.CreateDisposableDeembeddingButtonViewModelActionList(tierOneSettingsPanelBuilder);
            _deembeddingTierTwoButton.Unloaded += (sender, args) => deembeddingViewModelAttribute?.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// All measurement groups are wrapped into a single popup content item. The result is the
        /// builder's attribute list containing that custom item.
        /// </summary>
        private IEnumerable<IViewModelAttribute> CreateMeasurementAuxiliaryViewModel(IAttributeUpdateStrategy updateStrategy, IEnumerable<IMeasurement> measurements)
        {
            var measurementsTierTwoBuilder = new TierTwoViewModelAttributeBuilder(updateStrategy);

            var content = PopupPanelViewContentConverter.CreatePopupPanelControlContent(
                CreateMeasurementViewModelAttributes(updateStrategy, measurements));

            measurementsTierTwoBuilder.AddCustomItem(content);

            return measurementsTierTwoBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Measurements that support composite measurement share one group placed first; every
        /// other measurement gets its own group, in input order. For example, A(composite), B,
        /// C(composite), D gives the groups [A, C], [B], [D]. An empty input gives an empty list.
        /// The input is enumerated several times.
        /// </summary>
        private IEnumerable<IGroupViewModelAttribute> CreateMeasurementViewModelAttributes(IAttributeUpdateStrategy updateStrategy, IEnumerable<IMeasurement> measurements)
        {
            var viewModelAttributes = new List<IGroupViewModelAttribute>();

            var compositeMeasurements = measurements.Where(m => m.SupportsCompositeMeasurement);

            if (compositeMeasurements.Any())
            {
                viewModelAttributes.Add(CreateMeasurementGroupViewModelAttribute(updateStrategy, compositeMeasurements));
            }

            foreach (var oneMeasurementAtATime in measurements.Where(m => m.SupportsCompositeMeasurement == false))
            {
                viewModelAttributes.Add(CreateMeasurementGroupViewModelAttribute(updateStrategy, oneMeasurementAtATime.ToEnumerable()));
            }

            return viewModelAttributes;
        }

        /// <summary>
        /// Builds an unnamed group whose children are the enabled-attribute view models, one per
        /// measurement, in input order.
        /// </summary>
        private IGroupViewModelAttribute CreateMeasurementGroupViewModelAttribute(IAttributeUpdateStrategy updateStrategy, IEnumerable<IMeasurement> measurements)
        {
            var returnGroup = ViewModelAttributeFactory.CreateGroupViewModelAttribute(string.Empty, false, false, null, new HelpSource());

            var children = new List<IViewModelAttribute>();

            foreach (var measurement in measurements)
            {
                children.Add(measurement.MeasurementEnabledAttribute.CreateViewModelAttribute(updateStrategy, null));
            }

            returnGroup.Children = children;

            return returnGroup;
        }

        #endregion
    }
}
