using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Controls.Menu;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Defines the Operations of RF Analyzer.
    /// </summary>
    internal sealed class InstrumentViewModel : BaseInstrumentViewModel, IInstrumentViewModelInternal, IExecuteStatusObserver, IAttributeSourceObserver, IAttributeCollectionObserver, IFinalizeViewModelObserver
    {
        /// <summary>
        /// Initializes a new instance of <see cref="InstrumentViewModel"/> class.
        /// </summary>
        /// <param name="instrument">Instance of RF Analyzer.</param>
        /// <param name="host">Composition.</param>
        public InstrumentViewModel(IRFAnalyzerInstrument instrument, NationalInstruments.Composition.ICompositionHost host) : base(instrument, host)
        {
            InitializeProgressAnimation();
            _nonRedrawableSettingsPanelControls = NonRedrawableSettingsPanelControls.Create(this);
            ((IAttributeSourceObserver)this).OnAttributeSourcesChanged(InstrumentMemento.Modes, Enumerable.Empty<IAttributeSource>());
            InstrumentMemento.ModeManager.AddModeCollectionObserver(this);
            InstrumentMemento.RepeatedAttributeSourceManager.AddAttributeCollectionObserver(this);
            AddFinalizeObserver(this);
        }

        /// <summary>
        /// Gets the Header title for instrument.
        /// </summary>
        public override string HeaderTitle => Strings.RFSigAn;

        /// <summary>
        /// Gets the unlocalized instrument name.
        /// </summary>
        public override string UnlocalizedInstrumentName => "NationalInstruments.InstrumentFramework.RFSigAn";

        /// <summary>
        /// Gets the memento the user edits.
        /// </summary>
        public IInstrumentMemento InstrumentMemento => (IInstrumentMemento)base.Instrument.Memento;

        /// <summary>
        /// Gets the analyzer instrument.
        /// </summary>
        public new IRFAnalyzerInstrument Instrument => (IRFAnalyzerInstrument)base.Instrument;

        /// <summary>
        /// Gets the view models of the modes, one tab each, in the order the modes were added.
        /// </summary>
        public ObservableCollection<IModeViewModel> ModeViewModels { get; } = new ObservableCollection<IModeViewModel>();

        /// <summary>
        /// Sets the run mode through a hardware update; the instrument is started afterwards when it
        /// can start, so a stopped instrument runs continuously or acquires once.
        /// </summary>
        /// <param name="runMode">The new run mode.</param>
        public void ChangeRunMode(RunMode runMode)
        {
            Instrument.UpdateHardwareWithAction(new UpdateAction(() => InstrumentMemento.RunMode.CurrentValue = runMode, UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume));
        }

        /// <summary>
        /// Resets the instrument to its defaults and starts it when possible.
        /// </summary>
        public void Preset()
        {
            Instrument.Preset();
        }

        /// <summary>
        /// Adds an observer of the execute status. The instrument reports to this view model, which
        /// passes each report on to every observer added here.
        /// </summary>
        /// <param name="observer">The observer to add.</param>
        public void AddExecuteStatusObserver(IExecuteStatusObserver observer)
        {
            _executeStatusObservers.Add(observer);
            Instrument.ExecuteStatusObserver = this;
        }

        /// <summary>
        /// Removes an observer added with <see cref="AddExecuteStatusObserver"/>.
        /// </summary>
        /// <param name="observer">The observer to remove.</param>
        public void RemoveExecuteStatusObserver(IExecuteStatusObserver observer)
        {
            _executeStatusObservers.Remove(observer);
        }

        /// <summary>
        /// Loads the external attenuation table from the S2P file the parameters name.
        /// </summary>
        /// <param name="deembeddingParameters">The de-embedding parameters.</param>
        public void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters)
        {
            Instrument.LoadSParameterExternalAttenuationTableFromS2pFile(deembeddingParameters);
        }

        /// <summary>
        /// Schedules a full self-calibration of the device, leaving out the given steps.
        /// </summary>
        /// <param name="stepsToOmit">The steps to leave out.</param>
        public void ScheduleSelfCalibration(SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
            Instrument.ScheduleSelfCalibration(stepsToOmit);
        }

        /// <summary>
        /// Schedules a self-calibration limited to the given frequency and reference level range,
        /// leaving out the given steps.
        /// </summary>
        /// <param name="rangeParameters">The frequency and reference level range.</param>
        /// <param name="stepsToOmit">The steps to leave out.</param>
        public void ScheduleSelfCalibrationRange(SelfCalibrationRangeParameters rangeParameters, SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
            Instrument.ScheduleSelfCalibrationRange(rangeParameters, stepsToOmit);
        }

        void IExecuteStatusObserver.OnWaiting()
        {
            _executeStatusObservers.ToList().ForEach(observer => observer.OnWaiting());
        }

        void IExecuteStatusObserver.OnCompleteOrCancel()
        {
            _executeStatusObservers.ToList().ForEach(observer => observer.OnCompleteOrCancel());
        }

        /// <summary>
        /// Passes a resized repeated attribute collection on to the mode view models.
        /// </summary>
        public void OnAttributeCollectionResize()
        {
            ModeViewModels.ToList().ForEach(modeViewModel => modeViewModel.OnAttributeCollectionResize());
        }

        /// <summary>
        /// Follows the modes: a mode view model for each mode added, none for a mode removed, and
        /// the active mode's selected. Repeated attribute groups added or removed resize their
        /// collections in the mode views.
        /// </summary>
        void IAttributeSourceObserver.OnAttributeSourcesChanged(IEnumerable<IAttributeSource> addedSources, IEnumerable<IAttributeSource> removedSources)
        {
            foreach (var modeViewModel in ModeViewModels.Where(modeViewModel => removedSources.Contains(modeViewModel.Mode)).ToList())
            {
                modeViewModel.FinalizeViewModel();
                ModeViewModels.Remove(modeViewModel);
            }

            foreach (var mode in addedSources.OfType<IMode>().Where(mode => ModeViewModels.All(modeViewModel => modeViewModel.Mode != mode)))
            {
                ModeViewModels.Add(new ModeViewModel(mode, this));
            }

            // Selecting the active mode's tab deselects the others; it requests no mode change.
            ModeViewModels.Where(modeViewModel => modeViewModel.Mode == InstrumentMemento.ActiveMode).ToList().ForEach(modeViewModel => modeViewModel.IsSelected = true);

            if (addedSources.Concat(removedSources).OfType<IRepeatedAttributeGroup>().Any())
            {
                OnAttributeCollectionResize();
            }
        }

        /// <summary>
        /// Finalizes the mode view models and stops following the modes.
        /// </summary>
        void IFinalizeViewModelObserver.FinalizeViewModel()
        {
            ModeViewModels.ToList().ForEach(modeViewModel => modeViewModel.FinalizeViewModel());
            InstrumentMemento.ModeManager.RemoveModeCollectionObserver(this);
            InstrumentMemento.RepeatedAttributeSourceManager.RemoveAttributeCollectionObserver(this);
        }

        /// <summary>
        /// Initializes the Header panel.
        /// </summary>
        /// <returns>Core Instrument Service view associated with the instrument.</returns>
        public override FrameworkElement CreateHeaderPanelCustomSection()
        {
            CustomHeaderViewModel customHeaderViewModel = new CustomHeaderViewModel(this);
            return new CustomHeaderView(customHeaderViewModel);
        }

        /// <summary>
        /// Creates the panel's main view, which shows a tab for each mode.
        /// </summary>
        /// <param name="viewType">The view type the host asks for.</param>
        public override IInstrumentView CreateInstrumentView(ViewType viewType)
        {
            return new CustomView(this);
        }

        /// <summary>
        /// Builds the tier-one settings panel: the panel controls, then for the active mode the
        /// instrument section, the signal section and the mode's own sections. The measurements
        /// button accepts input when the panel's controls do.
        /// </summary>
        public override void CreateSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, InstrumentFramework.IDeviceCapabilities deviceCapabilities)
        {
            AddNonRedrawableSettingsPanelControls(builder);
            var mode = InstrumentMemento.ActiveMode;
            var tierOneSettingsPanelBuilder = new TierOneSettingsPanelBuilder(this);
            mode.InitializeSettingsPanelViewModelCreator();
            var instrumentSection = mode.GetSettingsPanelInstrumentSectionInformation(builder, tierOneSettingsPanelBuilder);
            using (builder.AddSection(Strings.InstrumentSection, SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(instrumentSection.ModeSettingsString, BaseSettingsPanelViewModelCreator.InstrumentTier2SectionID), null))
            {
                foreach (var viewModelAttribute in instrumentSection.InstrumentTier1ViewModelAttributes)
                {
                    builder.AddItem(viewModelAttribute);
                }
            }

            mode.CreateSettingsPanelSignalSection(builder, tierOneSettingsPanelBuilder);
            mode.CreateModeSettingsPanelViewModelAttributes(builder, (IDeviceCapabilities)deviceCapabilities, tierOneSettingsPanelBuilder);
            mode.ChangeMeasurementsButtonEnabledState(InstrumentControlsEnabled);
        }

        /// <summary>
        /// Gets the tier-two panels of the active mode. The repeated-capability trees shown in them
        /// are kept here, so a rebuilt panel shows the tree that is loaded.
        /// </summary>
        public override IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation()
        {
            return InstrumentMemento.ActiveMode.CollectTierTwoInformation(new TierTwoSettingsPanelBuilder(this, _tierTwoMementoManager));
        }

        /// <summary>
        /// Gets the measurements button and, when one was built, the de-embedding button of the
        /// active mode's tier-one panel.
        /// </summary>
        public override IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources()
        {
            return InstrumentMemento.ActiveMode.CollectAuxiliaryTierTwoCommandSources();
        }

        /// <summary>
        /// Passes the changed attributes on to the debug status, once it has been shown, and to the
        /// mode view models.
        /// </summary>
        /// <param name="instrument">The instrument whose attributes changed.</param>
        /// <param name="attributes">The changed attributes.</param>
        protected override void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            _nonRedrawableSettingsPanelControls.DebugConfigurationViewModel?.OnChangeAttributes(instrument, attributes);
            ModeViewModels.ToList().ForEach(modeViewModel => modeViewModel.OnChangeAttributes(instrument, attributes));
        }

        /// <summary>
        /// Adds the device-specific menus to the builder.
        /// </summary>
        /// <param name="deviceInformation">Information for a device selected through device search.</param>
        /// <param name="builder">Instance of MenuBuilder.</param>
        /// <param name="previousWeight">Position of a menu item in relation to other menu items.</param>
        protected override void AddDeviceSpecificCalibrationMenu(IDeviceInformation deviceInformation, IMenuBuilder builder, ref double previousWeight)
        {
            // The calibration group takes the next weight after the previous menu, and the weight
            // is passed by ref so the caller's position advances too.
            using (builder.AddMenuGroup(MenuItemFactory.CreateMenuItem(InstrumentFramework.Resources.Strings.HardwareCalibration, ++previousWeight)))
            {
                // History is placed at weight 0, and each optional item below increments the
                // weight, so their order stays fixed even when one is absent.
                double submenuWeight = 0;

                builder.AddMenu(
                        MenuItemFactory.CreateMenuItem(GetHardwareCalibrationCommand(deviceInformation),
                        NationalInstruments.InstrumentFramework.RF.Resources.Strings.History,
                        submenuWeight, null)
                        );

                if (IsSelfCalibrateAvailable())
                {
                    builder.AddMenu(
                        MenuItemFactory.CreateMenuItem(new RelayCommand(DisplaySelfCalibrationView, o => CanExecuteCalibrationCommands(deviceInformation)), RF.Resources.Strings.SelfCalibrateLabel, ++submenuWeight, null));
                }

                if (IsSelfCalibrateRangeAvailable())
                {
                    builder.AddMenu(
                        MenuItemFactory.CreateMenuItem(new RelayCommand(DisplaySelfCalibrationRangeView, o => CanExecuteCalibrationCommands(deviceInformation)), RF.Resources.Strings.SelfCalibrateRangeLabel, ++submenuWeight, null));
                }
            }
        }

        /// <summary>
        /// Checks that Self Calibrate Range is available.
        /// </summary>
        /// <returns>A boolean value.</returns>
        private bool IsSelfCalibrateRangeAvailable()
        {
            // Range calibration also requires the self-cal preference, so turning that preference
            // off hides both items.
            var isSelfCalRangeSupported = this.InstrumentMemento.SelfCalCapabilities.SelfCalRangeSupported;
            var isSelfCalAvailable = IsSelfCalibrateAvailable();
            return isSelfCalRangeSupported && isSelfCalAvailable;

        }
        /// <summary>
        /// Checks that Self Calibrate is available.
        /// </summary>
        /// <returns>A boolean value.</returns>
        private bool IsSelfCalibrateAvailable()
        {
            // The preference defaults to true, so self calibration is offered unless it has been
            // explicitly disabled.
            return PreferencesHelper.GetPreference<bool>(null, RFmxSelfCalAllowed, true);
        }
        /// <summary>
        /// Checks that self cal is supported and in standalone mode execution.
        /// </summary>
        /// <param name="deviceInformation">Device information.</param>
        /// <returns>A boolean value.</returns>
        private bool CanExecuteCalibrationCommands(IDeviceInformation deviceInformation)
        {
            // Calibration commands are enabled only in standalone mode, which depends on both
            // monitor mode and debug status.
            return CanExecuteCalibrationCommand(deviceInformation)
               && InstrumentMemento.MonitorMode.CurrentValue.IsStandaloneMode(InstrumentMemento.DebugStatus.CurrentValue);
        }

        /// <summary>
        /// Displays the self calibration view.
        /// </summary>
        /// <param name="commandParameter">Command parameter.</param>
        private void DisplaySelfCalibrationView(object commandParameter)
        {
            SelfCalibrationPopupView view = new SelfCalibrationPopupView(new SelfCalibrationPopupViewModel(this));
            view.ShowDialog();
        }
        /// <summary>
        /// Displays the self calibration range view.
        /// </summary>
        /// <param name="commandParameter">Command parameter.</param>
        private void DisplaySelfCalibrationRangeView(object commandParameter)
        {
            SelfCalibrationRangePopupView view = new SelfCalibrationRangePopupView(new SelfCalibrationRangePopupViewModel(this));
            view.ShowDialog();
        }

        /// <summary>
        /// Contains Rfmx Self Cal Preference string.
        /// </summary>
        private const string RFmxSelfCalAllowed = "RFmxSelfCalAllowed";

        /// <summary>
        /// The observers the execute status reports are passed on to.
        /// </summary>
        private readonly List<IExecuteStatusObserver> _executeStatusObservers = new List<IExecuteStatusObserver>();

        /// <summary>
        /// The tier-two state kept across builds of the tier-two panels.
        /// </summary>
        private readonly TierTwoMementoManager _tierTwoMementoManager = new TierTwoMementoManager();

        /// <summary>
        /// The panel controls that are created once and kept across builds of the settings panel.
        /// </summary>
        private readonly NonRedrawableSettingsPanelControls _nonRedrawableSettingsPanelControls;

        /// <summary>
        /// Adds, in one block at the top of the panel, the acquisition controls, the running state,
        /// the debug status and the notification summary, and the path of the analyzed file while
        /// the data comes from a file.
        /// </summary>
        /// <param name="builder">The settings panel builder.</param>
        private void AddNonRedrawableSettingsPanelControls(ISettingsPanelViewModelAttributeBuilder builder)
        {
            var controlIdentifiers = new List<string> { nameof(AcquisitionControlsView), nameof(RunningStateView), nameof(DebugConfigurationView), nameof(InstrumentNotificationsSummaryView) };
            if (InstrumentMemento.DataSourceAttribute.CurrentValue == DataSource.File)
            {
                controlIdentifiers.Add(NonRedrawableSettingsPanelControls.DataSourceFilePathView);
            }

            using (builder.AddBlock())
            {
                controlIdentifiers.ForEach(controlIdentifier => builder.AddItem(new CustomVisualViewModelAttribute(_nonRedrawableSettingsPanelControls[controlIdentifier], GridLength.Auto)));
            }
        }

        /// <summary>
        /// Initialize whether instrument have progresss animation or not.
        /// </summary>
        private void InitializeProgressAnimation()
        {
            // The notifier is not stored. It is created only to hook the start and stop callbacks
            // to this view model.
            _ = new ProgressAnimationNotifier(this,
                onStartAnimation: () => UpdateShowProgressAnimation(true),
                onStopAnimation: () => UpdateShowProgressAnimation(false));
        }

        /// <summary>
        /// Show Progress Notification.
        /// </summary>
        /// <param name="value"> progresss is happening or not. </param>
        private void UpdateShowProgressAnimation(bool value)
        {
            ShowProgressAnimation = value;
            // A change is raised explicitly because ShowProgressAnimation is assigned directly
            // here.
            NotifyPropertyChanged(nameof(ShowProgressAnimation));
        }
    }
}
