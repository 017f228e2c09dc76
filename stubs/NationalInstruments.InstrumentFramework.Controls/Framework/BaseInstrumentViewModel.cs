// Stand-in for the host framework's base instrument view model.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using NationalInstruments.Composition;
    using NationalInstruments.Core;
    using NationalInstruments.InstrumentFramework.Controls.Billboard;
    using NationalInstruments.InstrumentFramework.Controls.Menu;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Base of the view model of an instrument panel. It forwards observers to the instrument, keeps the registered action
    /// lists and tells them which attributes each update changed.
    /// </summary>
    public abstract class BaseInstrumentViewModel : BaseViewModel, IInstrumentViewModel, IInstrumentPanelsInstrumentViewModel, IContextMenuDataProvider, IDynamicMenuDataProvider, IInstrumentAttributeObserver
    {
        private readonly List<IFinalizeViewModelObserver> _finalizeObservers = new List<IFinalizeViewModelObserver>();
        private readonly List<IViewModelAttributeActionList> _attributeActionLists = new List<IViewModelAttributeActionList>();

        /// <summary>
        /// Initializes a new instance for the instrument and registers with it.
        /// </summary>
        protected BaseInstrumentViewModel(IInstrument instrument, ICompositionHost host)
        {
            this.Instrument = instrument;
            instrument.AddAttributeObserver(this);
        }

        /// <summary>
        /// Raised when the host's active document changes; the stand-in host has a single document and never raises it.
        /// </summary>
        public event EventHandler ActiveDocumentChangedEvent;

        /// <inheritdoc />
        public IInstrument Instrument { get; }

        /// <inheritdoc />
        public bool InstrumentControlsEnabled => this.Instrument.Memento.IsInteractionEnabled.CurrentValue;

        /// <inheritdoc />
        public bool CanStartInstrument => this.Instrument.CanStartInstrument;

        /// <summary>
        /// Gets or sets a value indicating whether the panel shows its progress animation.
        /// </summary>
        public bool ShowProgressAnimation { get; set; }

        /// <summary>
        /// Gets the title shown in the panel header.
        /// </summary>
        public abstract string HeaderTitle { get; }

        /// <summary>
        /// Gets the unlocalized name of the instrument.
        /// </summary>
        public abstract string UnlocalizedInstrumentName { get; }

        /// <summary>
        /// Creates the custom section of the panel header.
        /// </summary>
        public abstract FrameworkElement CreateHeaderPanelCustomSection();

        /// <inheritdoc />
        public abstract IInstrumentView CreateInstrumentView(ViewType viewType);

        /// <inheritdoc />
        public abstract void CreateSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IDeviceCapabilities deviceCapabilities);

        /// <inheritdoc />
        public abstract IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation();

        /// <inheritdoc />
        public abstract IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources();

        /// <inheritdoc />
        public void AddStateObserver(IInstrumentStateObserver observer)
        {
            this.Instrument.AddStateObserver(observer);
        }

        /// <inheritdoc />
        public void RemoveStateObserver(IInstrumentStateObserver observer)
        {
            this.Instrument.RemoveStateObserver(observer);
        }

        /// <inheritdoc />
        public void AddFinalizeObserver(IFinalizeViewModelObserver observer)
        {
            this._finalizeObservers.Add(observer);
        }

        /// <inheritdoc />
        public void AddAttributeActionList(IViewModelAttributeActionList actionList)
        {
            this._attributeActionLists.Add(actionList);
        }

        /// <inheritdoc />
        public void RemoveAttributeActionList(IViewModelAttributeActionList actionList)
        {
            this._attributeActionLists.Remove(actionList);
        }

        /// <inheritdoc />
        public void AddNotificationObserver(IInstrumentNotificationCollectionObserver observer)
        {
            this.Instrument.NotificationCollection.AddObserver(observer);
        }

        /// <inheritdoc />
        public void RemoveNotificationObserver(IInstrumentNotificationCollectionObserver observer)
        {
            this.Instrument.NotificationCollection.RemoveObserver(observer);
        }

        /// <summary>
        /// Passes the user's request to switch between monitoring and controlling to the memento, then switches monitoring
        /// off when it is on and on when it is off, as one hardware update.
        /// </summary>
        public void OnInstrumentModeChangeRequested()
        {
            var memento = this.Instrument.Memento;
            this.Instrument.UpdateHardwareWithAction(new UpdateAction(
                () =>
                {
                    memento.OnMonitorModeChangeRequested();
                    memento.MonitorMode.CurrentValue = memento.MonitorMode.CurrentValue == MonitorMode.Disabled ? MonitorMode.Enabled : MonitorMode.Disabled;
                },
                UpdateBehavior.ModeChange));
        }

        /// <summary>
        /// Ends the view model: tells the finalize observers and unregisters from the instrument.
        /// </summary>
        public void FinalizeViewModel()
        {
            foreach (var observer in this._finalizeObservers.ToArray())
            {
                observer.FinalizeViewModel();
            }

            this._finalizeObservers.Clear();
            this.Instrument.RemoveAttributeObserver(this);
        }

        /// <inheritdoc />
        void IInstrumentAttributeObserver.OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            foreach (var actionList in this._attributeActionLists.ToArray())
            {
                actionList.NotifyChangedAttributeObservers(attributes);
            }

            this.OnChangeAttributes(instrument, attributes);
        }

        /// <summary>
        /// Called after the registered action lists were told which attributes an update changed; the base does nothing.
        /// </summary>
        protected virtual void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
        }

        /// <summary>
        /// Adds the device's menu: the device's calibration entries.
        /// </summary>
        public void AddDeviceMenus(IDeviceInformation deviceInformation, IMenuBuilder builder, double previousWeight)
        {
            this.AddDeviceSpecificCalibrationMenu(deviceInformation, builder, ref previousWeight);
        }

        /// <summary>
        /// Adds the calibration menu entries of a device; the base adds none.
        /// </summary>
        protected virtual void AddDeviceSpecificCalibrationMenu(IDeviceInformation deviceInformation, IMenuBuilder builder, ref double previousWeight)
        {
        }

        /// <summary>
        /// Gets the command that shows the calibration history of the device; the stand-in host keeps no history, so it
        /// only reports whether calibration commands are possible.
        /// </summary>
        protected ICommand GetHardwareCalibrationCommand(IDeviceInformation deviceInformation)
        {
            return new RelayCommandEx(parameter => { }, parameter => this.CanExecuteCalibrationCommand(deviceInformation));
        }

        /// <summary>
        /// Gets a value indicating whether calibration commands can run for the device: the controls accept input, the
        /// instrument is stopped and the device is present.
        /// </summary>
        protected bool CanExecuteCalibrationCommand(IDeviceInformation deviceInformation)
        {
            return this.InstrumentControlsEnabled && this.Instrument.IsStopped && deviceInformation.DevicePresence == DevicePresence.Available;
        }
    }
}
