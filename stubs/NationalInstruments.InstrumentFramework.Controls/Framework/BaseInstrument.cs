// Stand-in for the host framework's base instrument: creates the attribute source managers, mementos and operations,
// runs the update and acquisition cycle in the host's order, saves and loads the panel document, and tells the observers.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using NationalInstruments.Composition;
    using NationalInstruments.Core;
    using NationalInstruments.InstrumentFramework.Converters;
    using NationalInstruments.InstrumentFramework.Debug;
    using NationalInstruments.InstrumentFramework.TestStandIntegration;
    using NationalInstruments.Semiconductor.Specifications;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Base of instruments. The host constructs the instrument, calls <see cref="Initialize"/>, applies edits with
    /// <see cref="UpdateHardwareWithAction"/>, starts and stops it, calls <see cref="Poll"/> every poll interval while it
    /// runs, and finally calls <see cref="Shutdown"/>.
    /// </summary>
    /// <typeparam name="TMemento">The instrument memento type.</typeparam>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    /// <typeparam name="TDeviceCapabilities">The device capabilities type.</typeparam>
    public abstract class BaseInstrument<TMemento, TDriverOperations, TDeviceCapabilities>
        : IInstrument, IMonitorModeChangeObserver, IConnectionStatusChangeObserver, IExternalSessionStatusObserver, IInstrumentDebugInformation, IQueryService, ITestStandIntegrationOperationsProvider
        where TMemento : BaseInstrumentMemento, IInstrumentMemento
        where TDriverOperations : IDriverOperations
        where TDeviceCapabilities : IDeviceCapabilities
    {
        /// <summary>
        /// The behaviors of attributes that take effect without configuring the hardware again; the host hands them to
        /// <see cref="IInstrumentOperations{TMemento, TDriverOperations}.UpdateImmediateAttributes"/>.
        /// </summary>
        private const UpdateBehavior ImmediateUpdateBehaviors = UpdateBehavior.Immediate | UpdateBehavior.UpdateImmediately | UpdateBehavior.SingleAttributeImmediately | UpdateBehavior.Commit;

        private const string InstrumentConfigurationKey = "Instrument";
        private const string DriverConfigurationKey = "DriverConfiguration";

        private readonly List<IInstrumentStateObserver> _stateObservers = new List<IInstrumentStateObserver>();
        private readonly List<IInstrumentAttributeObserver> _attributeObservers = new List<IInstrumentAttributeObserver>();
        private readonly InstrumentNotificationCollection _notificationCollection = new InstrumentNotificationCollection();
        private readonly GrpcDeviceServerIdentifier _server;
        private readonly IDeviceManager _deviceManager;
        private List<IAttributeSourceManager> _attributeSourceManagers = new List<IAttributeSourceManager>();
        private InstrumentState _state = InstrumentState.Created;

        /// <summary>
        /// Initializes a new instance from the parameters the host hands to the instrument factory.
        /// </summary>
        protected BaseInstrument(InstrumentConstructorParameters parameters)
        {
            this.DriverFactory = parameters.DriverFactory;
            this._server = parameters.Server;
            this._deviceManager = parameters.DeviceManager;
            this.WorkSequencer = new OrderedWorkSequencer();
            var preferredIdentifiers = this._deviceManager.PreferredDevices.Select(device => device.DeviceIdentifier).ToList();
            this.DeviceListInformation = new DeviceListInformation(
                preferredIdentifiers,
                this._deviceManager.DeviceIdentificationInformations.Where(information => preferredIdentifiers.Any(identifier => identifier.Name == information.DeviceIdentifier.Name)).ToList());
            this.InRecoverableState = true;
        }

        /// <summary>
        /// Gets the memento the user edits.
        /// </summary>
        public TMemento Memento { get; private set; }

        /// <inheritdoc />
        IInstrumentMemento IInstrument.Memento => this.Memento;

        /// <summary>
        /// Gets the instrument operations.
        /// </summary>
        public IInstrumentOperations<TMemento, TDriverOperations> InstrumentOperations { get; private set; }

        /// <inheritdoc />
        public IInstrumentNotificationCollection NotificationCollection => this._notificationCollection;

        /// <inheritdoc />
        public bool CanStartInstrument => this._state == InstrumentState.Stopped && this.InRecoverableState && !this.IsAnyDeviceOffline;

        /// <inheritdoc />
        public bool IsStopped => this._state != InstrumentState.Started;

        /// <inheritdoc />
        public bool IsAnyDeviceOffline => this.Memento != null
            && this.Memento.Channels.Any(channel => channel.DevicePresence != DevicePresence.Available && channel.DevicePresence != DevicePresence.Simulated);

        /// <summary>
        /// Gets a value indicating whether the instrument supports more than one channel.
        /// </summary>
        public abstract bool SupportsMultipleChannels { get; }

        /// <summary>
        /// Gets a value indicating whether the target selector is shown.
        /// </summary>
        public abstract bool ShowTargetSelector { get; }

        /// <summary>
        /// Gets the views the panel supports.
        /// </summary>
        public abstract ViewType SupportedViewTypes { get; }

        /// <summary>
        /// Gets a value indicating whether the run state is saved with the configuration.
        /// </summary>
        public abstract bool SupportsSavingRunState { get; }

        /// <summary>
        /// Gets a value indicating whether the configuration can be exported to a file.
        /// </summary>
        public abstract bool SupportsExportConfigurationFile { get; }

        /// <summary>
        /// Gets when the host starts the instrument.
        /// </summary>
        public abstract StartupBehavior StartupBehavior { get; }

        /// <summary>
        /// Gets the update behavior used when the hardware configuration is applied from the context menu.
        /// </summary>
        public abstract UpdateBehavior HardwareChangeUpdateBehavior { get; }

        /// <summary>
        /// Gets a value indicating whether the device can be self-calibrated from the hardware explorer.
        /// </summary>
        public abstract bool SupportsSelfCalibrationInMax { get; }

        /// <summary>
        /// Gets a value indicating whether configurations can be exchanged while monitoring.
        /// </summary>
        public abstract bool SupportsExchangeConfigurationInMonitorMode { get; }

        /// <summary>
        /// Gets the memento the driver is configured from.
        /// </summary>
        protected TMemento DriverMemento { get; private set; }

        /// <summary>
        /// Gets the driver factory.
        /// </summary>
        protected IDriverFactory DriverFactory { get; }

        /// <summary>
        /// Gets the devices the instrument targets.
        /// </summary>
        protected DeviceListInformation DeviceListInformation { get; }

        /// <summary>
        /// Gets the sequencer of the instrument's background work.
        /// </summary>
        protected IWorkSequencer WorkSequencer { get; }

        /// <summary>
        /// Gets a value indicating whether the last operation succeeded; it turns false when an error is reported.
        /// </summary>
        protected bool InRecoverableState { get; private set; }

        /// <summary>
        /// Gets the lexicon used to save and load configurations.
        /// </summary>
        protected IConfigurationLexicon ConfigurationLexicon { get; private set; }

        /// <summary>
        /// Gets the run mode information the host asks after each poll.
        /// </summary>
        protected IRunModeInformation RunModeInformation { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the first error of an aggregate is shown instead of the last.
        /// </summary>
        protected abstract bool ShowFirstInsteadOfLastError { get; }

        /// <summary>
        /// Gets the number of channels added for the targeted devices.
        /// </summary>
        protected abstract int DefaultNumberOfChannelsToAdd { get; }

        /// <summary>
        /// Creates the managers, the model and driver mementos, the operations and the channels, then applies the whole
        /// configuration once.
        /// </summary>
        public void Initialize()
        {
            this.NotifyStateObservers(observer => observer.OnStateTransitionStarted(this, InstrumentState.Stopped));
            this._attributeSourceManagers = this.CreateAttributeSourceManagersForInstruments().ToList();

            var channelQueueManager = new OrderedChannelQueueManager();
            var driverAttributeFactory = this.DriverFactory.CreateDriverAttributeFactory();
            this.Memento = this.CreateInstrumentMemento(this._deviceManager, channelQueueManager, driverAttributeFactory);
            this.DriverMemento = this.CreateInstrumentMemento(this._deviceManager, channelQueueManager, driverAttributeFactory);
            this._attributeSourceManagers.ForEach(manager => manager.AttachMementos(this.Memento, this.DriverMemento));

            var driverOperations = (TDriverOperations)this.DriverFactory.CreateDriverOperations();
            this.InstrumentOperations = this.CreateInstrumentOperations(this.DriverFactory, driverOperations, this.NotificationCollection);
            this.CreateTestStandIntegrationOperations(this.DriverMemento, driverOperations);
            this.ConfigurationLexicon = this.CreateConfigurationLexicon();
            this.RunModeInformation = this.CreateRunModeInformation();

            var devices = this.GetPreferredDevices(this._deviceManager).Take(this.DefaultNumberOfChannelsToAdd).ToList();
            foreach (var memento in new[] { this.Memento, this.DriverMemento })
            {
                memento.Server.UpdateSupportedEnumValuePairsAndValue(new Dictionary<GrpcDeviceServerIdentifier, string> { { this._server, this._server.ToString() } }, this._server);
                memento.AddChannels(devices, this.DeviceListInformation);
                memento.UpdateAttributeAccess(true);
            }

            this._state = InstrumentState.Stopped;
            PinSiteAwarePreferences.PreferencesChanged += this.OnPreferencesChanged;
            this.NotifyStateObservers(observer => observer.OnInitialize(this));
            this.UpdateHardwareWithAction(new UpdateAction(() => { }));
            this.NotifyStateObservers(observer => observer.OnStateTransitionComplete(this, InstrumentState.Stopped));
        }

        /// <summary>
        /// Runs the action on the model memento, applies the queued source changes, copies the changed attributes to the
        /// driver memento, configures the hardware, applies the source changes the configuration queued, reads the
        /// configuration back, and tells the observers. An action whose behavior asks for it then starts or stops the
        /// instrument. Failures are reported, not thrown.
        /// </summary>
        public void UpdateHardwareWithAction(IUpdateAction action)
        {
            lock (this.Memento)
            {
                try
                {
                    action.Execute();
                    this.ApplyModelToHardware();
                    if (action.UpdateBehavior.HasFlag(UpdateBehavior.ApplyAllUpdatesInModelToHwAndStop) && !this.IsStopped)
                    {
                        this.StopInstrument();
                    }
                    else if (action.UpdateBehavior.HasFlag(UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume) && this.CanStartInstrument)
                    {
                        this.StartInstrument();
                    }
                }
                catch (Exception exception)
                {
                    this.HandleError(exception);
                }
            }
        }

        /// <summary>
        /// Applies pending changes and starts acquiring.
        /// </summary>
        public void StartInstrument()
        {
            lock (this.Memento)
            {
                try
                {
                    this.NotifyStateObservers(observer => observer.OnStateTransitionStarted(this, InstrumentState.Started));
                    this.ApplyModelToHardware();
                    this.InstrumentOperations.Start(this.DriverMemento);
                    this._state = InstrumentState.Started;
                    this.NotifyStateObservers(observer => observer.OnStart(this));
                    this.NotifyStateObservers(observer => observer.OnStateTransitionComplete(this, InstrumentState.Started));
                }
                catch (Exception exception)
                {
                    this.HandleError(exception);
                }
            }
        }

        /// <summary>
        /// Cancels the running acquisition and stops.
        /// </summary>
        public void StopInstrument()
        {
            lock (this.Memento)
            {
                try
                {
                    var previousStateIsStarted = this._state == InstrumentState.Started;
                    this.NotifyStateObservers(observer => observer.OnStateTransitionStarted(this, InstrumentState.Stopped));
                    if (this.InstrumentOperations is ITriggeredInstrumentOperations<TMemento, TDriverOperations> triggeredOperations)
                    {
                        triggeredOperations.Cancel();
                    }

                    this.InstrumentOperations.Stop(this.DriverMemento);
                    this._state = InstrumentState.Stopped;
                    this.SynchronizeDriverToModel();
                    this.NotifyStateObservers(observer => observer.OnStop(this, false, previousStateIsStarted));
                    this.NotifyStateObservers(observer => observer.OnStateTransitionComplete(this, InstrumentState.Stopped));
                }
                catch (Exception exception)
                {
                    this.HandleError(exception);
                }
            }
        }

        /// <summary>
        /// One poll of the running instrument: executes the operations, copies the results to the model memento, and
        /// stops when the run mode information says so. The host calls it every poll interval while the instrument runs.
        /// </summary>
        public void Poll()
        {
            if (this.IsStopped)
            {
                return;
            }

            lock (this.Memento)
            {
                try
                {
                    if (this.InstrumentOperations is IPollingInstrumentOperations<TMemento, TDriverOperations> pollingOperations)
                    {
                        pollingOperations.Execute(this.DriverMemento);
                    }

                    this.SynchronizeDriverToModel();
                    if (this.RunModeInformation.ShouldStop)
                    {
                        this.StopInstrument();
                    }
                }
                catch (Exception exception)
                {
                    this.HandleError(exception);
                }
            }
        }

        /// <summary>
        /// Stops the instrument, closes the operations, and tells the observers it shut down.
        /// </summary>
        public void Shutdown()
        {
            lock (this.Memento)
            {
                try
                {
                    if (!this.IsStopped)
                    {
                        this.StopInstrument();
                    }

                    this.NotifyStateObservers(observer => observer.OnStateTransitionStarted(this, InstrumentState.Closed));
                    PinSiteAwarePreferences.PreferencesChanged -= this.OnPreferencesChanged;
                    this.InstrumentOperations.Close(this.DriverMemento);
                    this._state = InstrumentState.Closed;
                    this.NotifyStateObservers(observer => observer.OnClose(this));
                    this.NotifyStateObservers(observer => observer.OnShutdown(this));
                    this.NotifyStateObservers(observer => observer.OnStateTransitionComplete(this, InstrumentState.Closed));
                }
                catch (Exception exception)
                {
                    this.HandleError(exception);
                }
            }
        }

        /// <summary>
        /// Saves the panel document: the memento's configuration and the driver configuration the operations export.
        /// </summary>
        public JObject SavePanelDocument()
        {
            lock (this.Memento)
            {
                var instrumentConfiguration = new JObject();
                this.Memento.ExchangeConfiguration(this.ConfigurationLexicon, instrumentConfiguration, true);
                ((InstrumentOperations<TMemento, TDriverOperations>)this.InstrumentOperations).ExportConfiguration(out var driverConfiguration, out _);
                return new JObject { [InstrumentConfigurationKey] = instrumentConfiguration, [DriverConfigurationKey] = driverConfiguration };
            }
        }

        /// <summary>
        /// Loads a panel document that <see cref="SavePanelDocument"/> saved: gives the driver configuration back to the
        /// session, imports the memento's configuration, and applies it.
        /// </summary>
        public void LoadPanelDocument(JObject document)
        {
            this.UpdateHardwareWithAction(new UpdateAction(() =>
            {
                var driverConfigurationFile = Path.GetTempFileName();
                File.WriteAllText(driverConfigurationFile, (string)document[DriverConfigurationKey]);
                this.InstrumentOperations.DriverOperations.ImportConfigurationFile(driverConfigurationFile, out _);
                File.Delete(driverConfigurationFile);
                this.Memento.ExchangeConfiguration(this.ConfigurationLexicon, (JObject)document[InstrumentConfigurationKey], false);
            }));
        }

        /// <inheritdoc />
        public void AddStateObserver(IInstrumentStateObserver observer)
        {
            this._stateObservers.Add(observer);
        }

        /// <inheritdoc />
        public void RemoveStateObserver(IInstrumentStateObserver observer)
        {
            this._stateObservers.Remove(observer);
        }

        /// <inheritdoc />
        public void AddAttributeObserver(IInstrumentAttributeObserver observer)
        {
            this._attributeObservers.Add(observer);
        }

        /// <inheritdoc />
        public void RemoveAttributeObserver(IInstrumentAttributeObserver observer)
        {
            this._attributeObservers.Remove(observer);
        }

        /// <summary>
        /// Called by the operations after the monitor mode changed: updates attribute access and tells the observers.
        /// </summary>
        public void OnMonitorModeChanged(MonitorMode newMonitorMode)
        {
            this.Memento.UpdateAttributeAccess(false);
            this.DriverMemento.UpdateAttributeAccess(false);
            this.NotifyStateObservers(observer => observer.OnChangeMonitorMode(this, newMonitorMode));
        }

        /// <summary>
        /// Called after each configuration update.
        /// </summary>
        public virtual void OnNotifyUpdateConfiguration()
        {
        }

        /// <summary>
        /// Creates the managers of attribute sources.
        /// </summary>
        public abstract IEnumerable<IAttributeSourceManager> CreateAttributeSourceManagersForInstruments();

        /// <summary>
        /// Creates a view model for a panel of the instrument.
        /// </summary>
        public abstract IInstrumentViewModel CreateInstrumentViewModel(ICompositionHost host);

        /// <summary>
        /// Creates a memento; called twice, for the model memento and the driver memento.
        /// </summary>
        protected abstract TMemento CreateInstrumentMemento(IDeviceManager deviceManager, IChannelQueueManager channelQueueManager, IDriverAttributeFactory driverAttributeFactory);

        /// <summary>
        /// Creates the instrument operations.
        /// </summary>
        protected abstract IInstrumentOperations<TMemento, TDriverOperations> CreateInstrumentOperations(IDriverFactory driverFactory, TDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection);

        /// <summary>
        /// Creates the run mode information.
        /// </summary>
        protected abstract IRunModeInformation CreateRunModeInformation();

        /// <summary>
        /// Creates the TestStand integration operations.
        /// </summary>
        protected abstract ITestStandIntegrationOperations CreateTestStandIntegrationOperations(TMemento memento, TDriverOperations driverOperations);

        /// <summary>
        /// Creates the lexicon used to save and load configurations.
        /// </summary>
        protected abstract IConfigurationLexicon CreateConfigurationLexicon();

        /// <summary>
        /// Gets an error strategy for the exception; false lets the host use its default strategy.
        /// </summary>
        protected abstract bool TryGetCustomInstrumentErrorStrategy(Exception e, out IInstrumentErrorStrategy errorStrategy);

        /// <summary>
        /// Gets the function a channel of the device starts with.
        /// </summary>
        protected abstract string GetDefaultFunctionForDevice(TDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Gets the devices channels are created for; the base returns the preferred devices.
        /// </summary>
        protected virtual IEnumerable<IDeviceInformation> GetPreferredDevices(IDeviceManager deviceManager)
        {
            return deviceManager.PreferredDevices;
        }

        /// <summary>
        /// Gets the device used when none is preferred; the base returns the first known device.
        /// </summary>
        protected virtual IDeviceInformation GetDefaultDevice(IDeviceManager deviceManager)
        {
            return deviceManager.GetDeviceInformation(deviceManager.DeviceIdentificationInformations.First());
        }

        /// <summary>
        /// Gets the instrument's own exception translator; the base has none.
        /// </summary>
        protected virtual IExceptionTranslator GetCustomExceptionTranslator()
        {
            return null;
        }

        /// <summary>
        /// Called when the pin and site preferences changed.
        /// </summary>
        protected virtual void OnPinSiteAwarePreferencesChanged(object sender)
        {
        }

        private void ApplyModelToHardware()
        {
            this._attributeSourceManagers.ForEach(manager => manager.UpdateAttributeSources());

            var modelAttributes = this.Memento.CollectAllSynchronizedAttributes();
            var driverAttributes = this.DriverMemento.CollectAllSynchronizedAttributes();
            var changedModelAttributes = modelAttributes.Where(attribute => attribute.IsDirty).ToList();
            foreach (var (modelAttribute, driverAttribute) in modelAttributes.Zip(driverAttributes))
            {
                if (modelAttribute.IsDirty)
                {
                    driverAttribute.DeepCopy(modelAttribute);
                }
            }

            var changedDriverAttributes = driverAttributes.Where(attribute => attribute.IsDirty).ToList();
            var immediateDriverAttributes = changedDriverAttributes.Where(attribute => (attribute.UpdateBehavior & ImmediateUpdateBehaviors) != 0).ToList();
            changedModelAttributes.ForEach(attribute => attribute.MarkClean());
            changedDriverAttributes.ForEach(attribute => attribute.MarkClean());
            this.InstrumentOperations.UpdateInstrumentConfiguration(this.DriverMemento, new UpdateInformation(changedDriverAttributes.Except(immediateDriverAttributes).ToList()));
            if (immediateDriverAttributes.Count > 0)
            {
                this.InstrumentOperations.UpdateImmediateAttributes(this.DriverMemento, immediateDriverAttributes);
            }

            this._attributeSourceManagers.ForEach(manager => manager.UpdateAttributeSources());
            this.OnNotifyUpdateConfiguration();
            this.NotifyStateObservers(observer => observer.OnUpdateConfiguration(this));

            this.InstrumentOperations.QueryConfiguration(this.DriverMemento);
            var queriedModelAttributes = this.SynchronizeDriverToModel();
            this.NotifyStateObservers(observer => observer.OnQueryConfiguration(this));
            this.InRecoverableState = true;
            this.NotifyAttributeObservers(changedModelAttributes.Except(queriedModelAttributes).ToList());
        }

        private void OnPreferencesChanged(object sender, EventArgs e)
        {
            this.OnPinSiteAwarePreferencesChanged(sender);
        }

        private IReadOnlyCollection<IAttribute> SynchronizeDriverToModel()
        {
            var modelAttributes = this.Memento.CollectAllSynchronizedAttributes();
            var driverAttributes = this.DriverMemento.CollectAllSynchronizedAttributes();
            var changedModelAttributes = new List<IAttribute>();
            foreach (var (modelAttribute, driverAttribute) in modelAttributes.Zip(driverAttributes))
            {
                if (driverAttribute.IsDirty)
                {
                    modelAttribute.DeepCopy(driverAttribute);
                    driverAttribute.MarkClean();
                    modelAttribute.MarkClean();
                    changedModelAttributes.Add(modelAttribute);
                }
            }

            this.NotifyAttributeObservers(changedModelAttributes);
            return changedModelAttributes;
        }

        private void HandleError(Exception exception)
        {
            var error = exception is AggregateException aggregate && aggregate.InnerExceptions.Count > 0
                ? (this.ShowFirstInsteadOfLastError ? aggregate.InnerExceptions.First() : aggregate.InnerExceptions.Last())
                : exception;
            if (!this.TryGetCustomInstrumentErrorStrategy(error, out var errorStrategy))
            {
                errorStrategy = new InstrumentErrorStrategy(this.DriverFactory.CreateDriverExceptionTranslator(), this.InstrumentOperations.DriverOperations, this.GetCustomExceptionTranslator());
            }

            this.InRecoverableState = false;
            this._notificationCollection.ReportError(error, errorStrategy.GetErrorMessage(error));
            this.NotifyStateObservers(observer => observer.OnError(this));
        }

        private void NotifyStateObservers(Action<IInstrumentStateObserver> notification)
        {
            foreach (var observer in this._stateObservers.ToArray())
            {
                notification(observer);
            }
        }

        private void NotifyAttributeObservers(IReadOnlyCollection<IAttribute> changedAttributes)
        {
            if (changedAttributes.Count == 0)
            {
                return;
            }

            foreach (var observer in this._attributeObservers.ToArray())
            {
                observer.OnChangeAttributes(this, changedAttributes);
            }
        }

        private sealed class OrderedWorkSequencer : IWorkSequencer
        {
        }

        private sealed class OrderedChannelQueueManager : IChannelQueueManager
        {
        }
    }
}
