/*
 * Drives an instrument session through driver operations: it pushes configuration, starts and
 * stops acquisition, imports or restores configuration files, and polls measurement status.
 * Execute is the polling entry point. Each call checks the status; on completion it swaps in fresh
 * results under a lock on the memento and, in Running mode, starts the next acquisition. While a
 * hardware measurement is in progress, ShouldStop returns false, and every tenth consecutive
 * in-progress poll raises WaitingOnExecute and notifies the observer. Start, Stop, Cancel or a
 * completed read resets that counter.
 */
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BaseControllerStrategy : IDebugModeStrategy
    {
        /// <summary>
        /// Number of consecutive in-progress polls between waiting notifications.
        /// </summary>
        private readonly int _measurementCounterMaxValue = 10;
        private int _measurementTimeCounter;
        private readonly IDriverOperations _driverOperations;
        /// <summary>
        /// Set on each Read; true only while the driver reports an acquisition in progress and the
        /// data source is not a file.
        /// </summary>
        private bool _measurementInProgress;

        public BaseControllerStrategy(
            IDriverOperations driverOperations,
            IInstrumentNotificationCollection notificationCollection)
        {
            _driverOperations = driverOperations;
        }

        public bool WaitingOnExecute { get; private set; }

        protected IDriverOperations DriverOperations { get => _driverOperations; }

        /// <summary>
        /// An in-progress hardware measurement always blocks stopping; otherwise a stop is
        /// requested for any run mode other than Running.
        /// </summary>
        public bool ShouldStop(RunMode runMode)
        {
            if (_measurementInProgress)
            {
                return false;
            }
            return runMode != RunMode.Running;
        }

        public virtual void UpdateConfiguration(
            IInstrumentMemento instrumentMemento,
            IUpdateInformation updateInformation,
            SessionType preferredSessionType)
        {
            // Every channel is configured before the active mode, and each must be a Channel or
            // the cast throws. The finally block re-enables interaction even when configuration
            // fails.
            try
            {
                foreach (var channel in instrumentMemento.Channels)
                {
                    ((Channel)channel).Configure(DriverOperations, updateInformation, preferredSessionType);
                }
                instrumentMemento.ConfigureActiveMode(_driverOperations, updateInformation.ChangedDriverAttributes);
            }
            finally
            {
                instrumentMemento.IsInteractionEnabled.CurrentValue = true;
            }
        }

        public virtual void UpdateImmediateAttributes(
            IInstrumentMemento instrumentMemento,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Unlike UpdateConfiguration, this touches only the active mode, leaves channels alone
            // and does not change IsInteractionEnabled.
            instrumentMemento.ConfigureActiveMode(_driverOperations, changedAttributes);
        }

        public void QueryConfiguration(IInstrumentMemento instrumentMemento)
        {
            Query(instrumentMemento, queryUnvalidated: false);
        }

        public void QueryUnvalidatedConfiguration(IInstrumentMemento instrumentMemento)
        {
            Query(instrumentMemento, queryUnvalidated: true);
        }

        public void Execute(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
            Read(instrumentMemento, executeStatusObserver);
        }

        public void ImportGenerationConfiguration(string filePath, IInstrumentMemento instrumentMemento)
        {
            _driverOperations.ImportGenerationConfiguration(filePath);
        }

        public void ImportConfigurationFile(string filePath, IInstrumentMemento instrumentMemento)
        {
            // Stays empty unless the driver assigned the out value before returning or throwing.
            var sfpOnlyAttributesString = string.Empty;
            try
            {
                _driverOperations.ImportConfigurationFile(filePath, out sfpOnlyAttributesString);
            }
            catch (WarningException e)
            {
                // A warning does not abort the import: Invoke shows it on the UI thread and blocks
                // until the box is closed, then modes are updated as usual. Any other exception
                // skips UpdateModes.
                Application.Current.Dispatcher.Invoke(
                    () => NIMessageBox.Show(
                        Application.Current.MainWindow,
                        e.Message,
                        Resources.Strings.ImportConfiguration,
                        NIMessageBoxButton.OK,
                        MessageBoxImage.Warning));
            }
            UpdateModes(instrumentMemento, sfpOnlyAttributesString);
        }

        public void LoadAllForRevert(string filePath, IInstrumentMemento instrumentMemento)
        {
            _driverOperations.LoadAllForRevert(filePath);
            // A revert load has no sfp-only attribute string, so modes are rebuilt with an empty
            // one.
            UpdateModes(instrumentMemento, string.Empty);
        }

        public void SaveAllForRevert(string filePath)
        {
            _driverOperations.SaveAllForRevert(filePath);
        }

        public void Start(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
            // In DebugModeFirstTimeSync nothing starts, and the waiting counter and observer are
            // left untouched.
            if (instrumentMemento.RunMode.CurrentValue != RunMode.DebugModeFirstTimeSync)
            {
                // Each start restarts the waiting count and tells the observer that any previous
                // wait is over.
                ResetWaitingForAcquisitionTimer(executeStatusObserver);
                if (instrumentMemento.DataSourceAttribute.CurrentValue == DataSource.File)
                {
                    var operationSuccessful = _driverOperations.TryAnalyzeFromFile(instrumentMemento.DataSourceFilePath.CurrentValue);
                    instrumentMemento.DataSourceFilePath.UpdateFilePathInformationAttribute(operationSuccessful, operationSuccessful);
                }
                else
                {
                    _driverOperations.Initiate();
                }
            }
        }

        public void Stop(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
            ResetWaitingForAcquisitionTimer(executeStatusObserver);
            // After aborting, results the driver already holds are published, unless an update is
            // pending, in which case they are left unread.
            _driverOperations.AbortConditionally();
            if (_driverOperations.ResultsAvailable)
            {
                if (instrumentMemento.PendingUpdate)
                {
                    return;
                }

                // Read locks the same memento, so the two do not update its results at once.
                lock (instrumentMemento)
                {
                    instrumentMemento.UpdateActiveModeResults(_driverOperations);
                }
            }
        }

        public void Cancel(IExecuteStatusObserver executeStatusObserver)
        {
            ResetWaitingForAcquisitionTimer(executeStatusObserver);
            _driverOperations.AbortConditionally();
        }

        /// <summary>
        /// Order: enabled modes are refreshed from the driver, the first enabled mode's label is
        /// taken (null if none), the UI is reset for a load, then that mode is configured and the
        /// configuration invalidated.
        /// </summary>
        private void UpdateModes(IInstrumentMemento instrumentMemento, string sfpOnlyAttribute)
        {
            instrumentMemento.UpdateEnabledModes(_driverOperations, sfpOnlyAttribute);
            var modeLabel = instrumentMemento.EnableModeAttributes.FirstOrDefault(x => x.CurrentValue)?.Label;
            instrumentMemento.ResetUI(AttributeResetReason.Load);
            instrumentMemento.UpdateModeConfiguration(modeLabel, sfpOnlyAttribute);
            instrumentMemento.InvalidateConfiguration(_driverOperations);
        }

        private void Read(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
            var status = CheckMeasurementStatus(instrumentMemento);
            // File data never counts as in progress here, so ShouldStop is not held back while a
            // file is analysed.
            _measurementInProgress = status == MeasurementStatus.InProgress
                && instrumentMemento.DataSourceAttribute.CurrentValue != DataSource.File;
            if (status != MeasurementStatus.InProgress)
            {
                if (status == MeasurementStatus.Completed)
                {
                    // Clearing and refilling happen together under the lock, and the waiting count
                    // is reset because the acquisition has ended.
                    lock (instrumentMemento)
                    {
                        instrumentMemento.ClearActiveModeResults();
                        instrumentMemento.UpdateActiveModeResults(_driverOperations);
                        instrumentMemento.UpdateRawIQResults(_driverOperations);
                        ResetWaitingForAcquisitionTimer(executeStatusObserver);
                    }
                }
                // Any status other than InProgress, not only Completed, triggers a new Start in
                // Running mode, which keeps acquisition continuous across polls.
                if (instrumentMemento.RunMode.CurrentValue == RunMode.Running)
                {
                    Start(instrumentMemento, executeStatusObserver);
                }
            }
            else
            {
                // An ongoing acquisition only advances the counter; notification happens every
                // tenth call.
                IncrementWaitingForAcquisitionTimer(executeStatusObserver);
            }
        }

        private void Query(IInstrumentMemento instrumentMemento, bool queryUnvalidated)
        {
            // When the driver cannot be queried, the memento is left as it is.
            if (!_driverOperations.CanQuery)
            {
                return;
            }

            if (queryUnvalidated)
            {
                instrumentMemento.QueryUnvalidatedActiveMode(_driverOperations);
            }
            else
            {
                instrumentMemento.QueryActiveMode(_driverOperations);
            }

            // Results are refreshed only when the driver reports it has some.
            if (_driverOperations.ResultsAvailable)
            {
                instrumentMemento.UpdateActiveModeResults(_driverOperations);
            }
        }

        public abstract void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento);

        private MeasurementStatus CheckMeasurementStatus(IInstrumentMemento instrumentMemento)
        {
            var isFacade = instrumentMemento.DataSourceAttribute.CurrentValue == DataSource.File;
            // All is true on an empty channel collection, so a memento with no channels counts as
            // completed when not reading from a file.
            var allChannelsIndependent = instrumentMemento.Channels.All(channel => channel.DevicePresence == DevicePresence.Simulated);

            MeasurementStatus status;
            if (isFacade)
            {
                // A file source reports Completed once its path content is valid and InProgress
                // otherwise; the driver is not asked.
                status = instrumentMemento.DataSourceFilePath.IsContentValid ? MeasurementStatus.Completed : MeasurementStatus.InProgress;
            }
            else if (allChannelsIndependent)
            {
                status = MeasurementStatus.Completed;
            }
            else
            {
                // Only when at least one channel is not simulated does the driver supply the
                // status.
                _driverOperations.CheckMeasurementStatus(out status);
            }
            return status;
        }

        private void ResetWaitingForAcquisitionTimer(IExecuteStatusObserver executeStatusObserver)
        {
            _measurementTimeCounter = 0;
            WaitingOnExecute = false;
            // The observer may be null, in which case the notification is skipped.
            executeStatusObserver?.OnCompleteOrCancel();
        }

        private void IncrementWaitingForAcquisitionTimer(IExecuteStatusObserver executeStatusObserver)
        {
            // Pre-increment: with a limit of 10, calls 1 to 9 only count. The 10th resets the
            // counter to 0, sets WaitingOnExecute and notifies, and the 20th notifies again.
            if (++_measurementTimeCounter >= _measurementCounterMaxValue)
            {
                _measurementTimeCounter = 0;
                WaitingOnExecute = true;
                executeStatusObserver?.OnWaiting();
            }
        }
    }
}
