using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class InstrumentOperations<TMementoType> : Debug.InstrumentOperations<TMementoType, IDriverOperations>, IPollingInstrumentOperations<TMementoType, IDriverOperations>, ITriggeredInstrumentOperations<TMementoType, IDriverOperations>, IRunModeInformationStrategy where TMementoType : BaseInstrumentMemento, IInstrumentMemento
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentOperations"/> class.
        /// </summary>
        /// <param name="driverFactory">Driver factory instance.</param>
        /// <param name="driverOperations">Driver operations instance.</param>
        /// <param name="notificationCollection">Notification collection instance.</param>
        /// <param name="monitorModeChangeObserver">Monitor mode change observer instance.</param>
        /// <param name="workSequencer">Work Sequencer instance.</param> 
        public InstrumentOperations(InstrumentFramework.IDriverFactory driverFactory, IDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection, Debug.IMonitorModeChangeObserver monitorModeChangeObserver, IWorkSequencer workSequencer)
            : base(driverFactory, driverOperations, notificationCollection, workSequencer)
        {
            // This must be set before the base class reads it. It is assigned in the constructor
            // because the property has only a getter.
            SupportsAutoMonitoring = true;
            base.MonitorModeChangeObserver = monitorModeChangeObserver;
            // Operations start in standalone mode; ChangeInstrumentMonitorMode later swaps the
            // strategy to match the monitor mode and debug status.
            _strategy = new StandAloneStrategy(driverOperations, NotificationCollection);
        }

        /// <summary>
        /// Gets a value indicating whether the current run mode requires stopping.
        /// </summary>
        bool IRunModeInformationStrategy.ShouldStop => _strategy.ShouldStop(_runMode);

        // Gets or sets the Execute status observer.
        public IExecuteStatusObserver ExecuteStatusObserver { get; set; }

        /// <summary>
        /// Gets a value indicating whether it is equal to waiting on execute.
        /// </summary>
        public bool WaitingOnExecute
        {
            get
            {
                return _strategy.WaitingOnExecute;
            }
        }

        /// <summary>
        /// Gets the debug control mode not supported exception message.
        /// </summary>
        protected override string DebugControlModeNotSupportedExceptionMessage => Strings.DebugControlModeNotSupportedExceptionMessage;

        /// <summary>
        /// Gets a value indicating whether it is equal to SupportsAutoMonitoring.
        /// </summary>
        protected override bool SupportsAutoMonitoring { get; }

        /// <summary>
        /// Gets PollInterval.
        /// </summary>
        /// <param name="instrumentMemento">IInstrumentMemento instance.</param>
        /// <returns>The PollInterval.</returns>
        public double GetPollInterval(TMementoType instrumentMemento)
        {
            // Poll interval is fixed at 100 and does not depend on the memento.
            const double pollInterval = 100.0;
            return pollInterval;
        }

        /// <summary>
        /// Queries the configuration.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public override void QueryConfiguration(TMementoType instrumentMemento)
        {
            // Nothing is queried while an update is pending on the memento, so the query cannot
            // read a half-applied configuration.
            if (instrumentMemento.PendingUpdate)
            {
                return;
            }

            // A validated configuration is queried through the normal path. If that query fails,
            // the configuration is invalidated before the exception is rethrown.
            if (Validated)
            {
                try
                {
                    _strategy.QueryConfiguration(instrumentMemento);
                }
                catch
                {
                    InvalidateConfiguration();
                    throw;
                }
            }
            else
            {
                // Failures here are not caught, so an unvalidated configuration is left as it is.
                _strategy.QueryUnvalidatedConfiguration(instrumentMemento);
            }
        }

        /// <summary>
        /// Apply configuration changes that can be applied immediately.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        /// <param name="changedImmediateDriverAttributes">Changed immediate driver attribute instance.</param>
        public override void UpdateImmediateAttributes(TMementoType instrumentMemento, IEnumerable<IAttribute> changedImmediateDriverAttributes)
        {
            _strategy.UpdateImmediateAttributes(instrumentMemento, changedImmediateDriverAttributes);
        }

        /// <summary>
        /// Start a new Execute.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public void Execute(TMementoType instrumentMemento)
        {
            // An execute requested while an update is pending is dropped silently rather than
            // queued.
            if (instrumentMemento.PendingUpdate)
            {
                return;
            }

            try
            {
                _strategy.Execute(instrumentMemento, ExecuteStatusObserver);
            }
            catch
            {
                // Any execute failure marks the configuration invalid so that it is applied again
                // before the next run, then the exception propagates.
                InvalidateConfiguration();
                throw;
            }
        }
        /// <summary>
        /// Imports generation configuration from file.
        /// </summary>
        /// <param name="filepath">File path.</param>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public void ImportGenerationConfiguration(string filepath, TMementoType instrumentMemento)
        {
            _strategy.ImportGenerationConfiguration(filepath, instrumentMemento);
        }
        /// <summary>
        /// Loads the configuration from a configuration file.
        /// </summary>
        /// <param name="filePath">The file path instance.</param>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public void ImportConfigurationFile(string filePath, TMementoType instrumentMemento)
        {
            _strategy.ImportConfigurationFile(filePath, instrumentMemento);
        }

        /// <summary>
        /// Loads all for revert configuration.
        /// </summary>
        /// <param name="filePath">The file path instance.</param>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public void LoadAllForRevert(string filePath, TMementoType instrumentMemento)
        {
            _strategy.LoadAllForRevert(filePath, instrumentMemento);
        }

        /// <summary>
        /// Saves all for revert configuration.
        /// </summary>
        /// <param name="filePath">The file path instance.</param>
        public void SaveAllForRevert(string filePath)
        {
            _strategy.SaveAllForRevert(filePath);
        }

        /// <summary>
        /// It is used to cancel the execution.
        /// </summary>
        public void Cancel()
        {
            _strategy.Cancel(ExecuteStatusObserver);
        }

        /// <summary>
        /// Starts the Instrument.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public override void Start(TMementoType instrumentMemento)
        {
            try
            {
                // The base start runs before the strategy start. A failure in either one
                // invalidates the configuration.
                base.Start(instrumentMemento);
                _strategy.Start(instrumentMemento, ExecuteStatusObserver);
            }
            catch
            {
                InvalidateConfiguration();
                throw;
            }
        }

        /// <summary>
        /// Stops the Instrument.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public override void Stop(TMementoType instrumentMemento)
        {
            // The base stop runs first and the strategy stops afterwards. Failures are not caught
            // here, unlike Start.
            base.Stop(instrumentMemento);
            _strategy.Stop(instrumentMemento, ExecuteStatusObserver);
        }

        /// <summary>
        /// Closes the instrument.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        public override void Close(TMementoType instrumentMemento)
        {
            base.Close(instrumentMemento);
            // The snapshot unregistration happens after the base close.
            UnregisterForMonitoringSnapshots(instrumentMemento);
        }

        /// <summary>
        /// Loads S Parameter External Attenuation Table From S2p File.
        /// </summary>
        /// <param name="deembeddingParameters">Instance of DeembeddingParameters.</param>
        public void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters)
        {
            DriverOperations.LoadSParameterExternalAttenuationTableFromS2pFile(deembeddingParameters);
        }

        /// <summary>
        /// Determines whether configuration should be cleared.
        /// </summary>
        /// <param name="updateInformation">Update information.</param>
        /// <returns>Equality comparison on whether to clear all configuration.</returns>
        public override bool ShouldClearConfiguration(IUpdateInformation updateInformation)
        {
            return DefaultShouldClearConfiguration(updateInformation);
        }

        /// <summary>
        /// Resets instrument statistics.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        protected override void ResetInstrumentStatistics(TMementoType instrumentMemento)
        {
        }

        /// <summary>
        /// Pre Update Statistics.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        /// <param name="updateInformation">Update information.</param>
        protected override void PreUpdateInstrumentConfiguration(TMementoType instrumentMemento, IUpdateInformation updateInformation)
        {
        }

        /// <summary>
        /// Creates the session operations.
        /// </summary>
        /// <param name="driverFactory">Driver factory instance.</param>
        /// <param name="driverOperation">Driver operation instance.</param>
        /// <returns>Session operation instance.</returns>
        protected override ISessionOperations CreateSessionOperations(InstrumentFramework.IDriverFactory driverFactory, InstrumentFramework.IDriverOperations driverOperation)
        {
            return driverFactory.DriverUtility as ISessionOperations;
        }

        /// <summary>
        /// Checks if the debug control is supported. If supported output the result else output the 
        /// resource that is not supported.
        /// </summary>
        /// <param name="instrumentMemento">InstrumentMemento instance.</param>
        /// <returns>Result of the debug control.</returns>
        protected override ValidationResult DebugControlSupported(TMementoType instrumentMemento)
        {
            NationalInstruments.Verifier.VerifyArgumentIsNotNull(instrumentMemento, "instrumentMemento");
            return (!instrumentMemento.DebugControlSupported) ? new ValidationResult("Debug Control Not Supported") : ValidationResult.Success;
        }

        /// <summary>
        /// Updates the instrument configuration.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        /// <param name="updateInformation">Update information.</param>
        /// <param name="preferredSessionType">Session type instance.</param>
        protected override void UpdateInstrumentConfiguration(TMementoType instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            // The no-reboot-not-executed notice is cleared before each configuration update so a
            // stale notice does not outlive the new settings.
            NotificationCollection.Remove((NotificationIdentifier)NotificationId.NoRebootNotExecuted);
            _strategy.UpdateConfiguration(instrumentMemento, updateInformation, preferredSessionType);
            // The run mode is read after the strategy updates the memento, so ShouldStop sees the
            // value that results from this update.
            _runMode = instrumentMemento.RunMode.CurrentValue;
        }

        /// <summary>
        /// Change the Instrument Monitor Mode and debug state.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        /// <param name="updateInformation">Update information.</param>
        protected override void ChangeInstrumentMonitorMode(TMementoType instrumentMemento, IUpdateInformation updateInformation)
        {
            // Order matters. The debug state is updated first, then the strategy is picked; that
            // choice may write RunMode, which is cached before the new strategy runs.
            UpdateInstrumentDebugState(instrumentMemento, updateInformation);
            UpdateStrategy(instrumentMemento);
            _runMode = instrumentMemento.RunMode.CurrentValue;
            _strategy.ChangeInstrumentMonitorMode(instrumentMemento);
            instrumentMemento.UpdateAttributeAvailabilityForMonitorMode();
            instrumentMemento.UpdateDataSourceForMonitorMode();
        }

        /// <summary>
        /// Exports configuration for the instrument driver.
        /// </summary>
        /// <param name="configurationString">Configuration string instance.</param>
        /// <param name="configurationFormatString">Configuration format string instance.</param>
        protected override void ExportDriverConfiguration(ref string configurationString, ref string configurationFormatString)
        {
            // An empty path is passed so that the configuration comes back through the out
            // parameters.
            string configurationFilepath = string.Empty;
            DriverOperations.ExportConfiguration(configurationFilepath, out configurationString, out configurationFormatString);
        }

        /// <summary>        
        /// Updates the instrument debug state.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        /// <param name="updateInformation">Update information.</param>
        private void UpdateInstrumentDebugState(TMementoType instrumentMemento, IUpdateInformation updateInformation)
        {
            MonitorMode monitorMode = instrumentMemento.MonitorMode.CurrentValue;
            DebugStatus debugStatus = instrumentMemento.DebugStatus.CurrentValue;
            instrumentMemento.DebugConfiguration.UpdateInstrumentDebugState(monitorMode, debugStatus);
        }

        /// <summary>
        /// Updates the strategy.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        private void UpdateStrategy(IInstrumentMemento instrumentMemento)
        {
            var monitorMode = instrumentMemento.MonitorMode.CurrentValue;
            var debugStatus = instrumentMemento.DebugStatus.CurrentValue;
            // The checks run in order and the first match wins: waiting for sessions, then
            // monitoring, then debug control, otherwise standalone.
            if (monitorMode.IsWaitingForSessions(debugStatus))
            {
                _strategy = new WaitingForSessionsStrategy(DriverOperations);
            }
            else if (monitorMode.IsMonitorMode(debugStatus))
            {
                _strategy = new ActiveMonitorStrategy(DriverOperations);
            }
            else if (monitorMode.IsControlMode(debugStatus))
            {
                // Debug control begins in the first-time sync run mode, and standalone forces
                // Running. The other two strategies leave RunMode unchanged.
                instrumentMemento.RunMode.CurrentValue = RunMode.DebugModeFirstTimeSync;
                _strategy = new DebugControllerStrategy(DriverOperations, NotificationCollection);
            }
            else
            {
                instrumentMemento.RunMode.CurrentValue = RunMode.Running;
                _strategy = new StandAloneStrategy(DriverOperations, NotificationCollection);
            }
        }

        /// <summary>
        /// Unregister for monitoring snapshots.
        /// </summary>
        /// <param name="instrumentMemento">Instrument memento instance.</param>
        private void UnregisterForMonitoringSnapshots(IInstrumentMemento instrumentMemento)
        {
            // With no active device there is nothing to unregister. Otherwise only the first
            // active device is unregistered, on the currently selected server.
            if (instrumentMemento.ActiveDevices.Any())
            {
                var activeDeviceName = instrumentMemento.ActiveDevices.First();
                var preferredServerValue = instrumentMemento.Server.CurrentValue;
                DriverOperations.UnregisterForMonitoringSnapshots(preferredServerValue, activeDeviceName);
            }
        }

        /// <summary>
        /// Contains the current Run mode.
        /// </summary>
        private RunMode _runMode;

        /// <summary>
        /// Contains the current implementation of the instrument strategy.
        /// </summary>
        private IDebugModeStrategy _strategy;
    }
}
