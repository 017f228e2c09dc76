/*
 * Drives monitor mode: each Execute polls the driver for snapshots and, every Nth call, reads them
 * into the instrument memento. The memento's active mode is switched to match the driver's when
 * they differ. Two fields carry state between calls. One counts Execute calls since the last read.
 * The other flags a pending mode switch, which suppresses polling and forces a read on the next
 * Execute. Attribute changes and monitor-mode changes push settings back to the driver, and most
 * other strategy operations do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ActiveMonitorStrategy : IDebugModeStrategy
    {
        private readonly IDriverOperations _driverOperations;
        /// <summary>
        /// Execute calls since the last read; reset to zero whenever a read is attempted.
        /// </summary>
        private int _pollCounter;
        /// <summary>
        /// Set after the memento is switched to the driver's mode, so the next Execute skips
        /// polling and reads at once to pick up the new mode's data.
        /// </summary>
        private bool _waitingOnModeUpdates;

        public ActiveMonitorStrategy(IDriverOperations driverOperations)
        {
            _driverOperations = driverOperations;
        }

        public bool WaitingOnExecute
        {
            get { return false; }
        }

        public bool ShouldStop(RunMode runMode)
        {
            return false;
        }

        public void Execute(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
            if (!_waitingOnModeUpdates)
            {
                _driverOperations.PollForMonitorModeSnapshots(instrumentMemento.MonitorModeFilter);
            }

            // Pre-increment means the read happens on the Nth call. With an interval of 4, reads
            // occur on calls 4, 8, 12 and so on. With an interval of 0 or 1, every call reads.
            if (++_pollCounter >= instrumentMemento.MonitorModeUpdateIntervalAsMultipleOfExecutePollInterval || _waitingOnModeUpdates)
            {
                _pollCounter = 0;
                Read(instrumentMemento);
            }
        }

        public void QueryConfiguration(IInstrumentMemento instrumentMemento)
        {
        }

        public void QueryUnvalidatedConfiguration(IInstrumentMemento instrumentMemento)
        {
        }

        public void UpdateConfiguration(IInstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
        }

        public void UpdateImmediateAttributes(IInstrumentMemento instrumentMemento, IEnumerable<IAttribute> changedAttributes)
        {
            // Settings are resent only if at least one attribute changed; an empty set does
            // nothing.
            if (changedAttributes.Any())
            {
                instrumentMemento.ConfigureMonitorModeSettings(_driverOperations);
            }
        }

        public void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento)
        {
            // Clears old IQ results before reconfiguring. It then pushes monitor settings and
            // updates the filter's device-dependent settings from the first active device; First
            // throws if there are no active devices.
            instrumentMemento.ActiveMode.IQDataManager.ClearResults();
            instrumentMemento.ForceAllTracesEnabledAttribute.ModifyUpdateBehavior(UpdateBehavior.Abort);
            instrumentMemento.ConfigureMonitorModeSettings(_driverOperations);
            instrumentMemento.MonitorModeFilter.UpdateDeviceDependentMonitorModeFilterSettings(_driverOperations, instrumentMemento.ActiveDevices.First(), instrumentMemento.PinMapService);
        }

        public void ImportGenerationConfiguration(string filePath, IInstrumentMemento instrumentMemento)
        {
        }

        public void ImportConfigurationFile(string filePath, IInstrumentMemento instrumentMemento)
        {
        }

        public void Start(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
        }

        public void Stop(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
        }

        public void Cancel(IExecuteStatusObserver executeStatusObserver)
        {
        }

        public void LoadAllForRevert(string filePath, IInstrumentMemento instrumentMemento)
        {
        }

        public void SaveAllForRevert(string filePath)
        {
        }

        private void Read(IInstrumentMemento instrumentMemento)
        {
            // Cleared before the read starts, so a failed start does not keep forcing reads on
            // later calls.
            _waitingOnModeUpdates = false;
            bool resultComplete;
            if (!_driverOperations.TryStartMonitorModeRead(instrumentMemento.MonitorModeFilter, out resultComplete))
            {
                return;
            }

            // The memento is locked while its mode, configuration and results are changed.
            lock (instrumentMemento)
            {
                if (_driverOperations.ActiveMode != instrumentMemento.ActiveMode.Name)
                {
                    // Enables the mode whose label matches the driver's active mode (First throws
                    // if none matches) and loads that mode's configuration. It then returns and
                    // waits for the next Execute to read results for it.
                    instrumentMemento.EnableModeAttributes.First(mode => mode.Label == _driverOperations.ActiveMode).CurrentValue = true;
                    instrumentMemento.UpdateModeConfiguration(_driverOperations.ActiveMode, "");
                    _waitingOnModeUpdates = true;
                    return;
                }
                else
                {
                    instrumentMemento.ActiveMode.InvalidateConfiguration();
                    // A complete result gets a full configuration query and, if the driver has
                    // results, a results update. A partial result only gets an unvalidated
                    // configuration query.
                    if (resultComplete)
                    {
                        instrumentMemento.QueryActiveModeForMonitorMode(_driverOperations);
                        if (_driverOperations.ResultsAvailable)
                        {
                            try
                            {
                                instrumentMemento.UpdateActiveModeResults(_driverOperations);
                            }
                            catch
                            {
                                // We could be creating results that are not in the current mode so don't worry about these errors
                            }
                        }
                    }
                    else
                    {
                        instrumentMemento.QueryUnvalidatedActiveModeForMonitorMode(_driverOperations);
                    }
                }
            }
            // Ends the read once results or configuration were taken from the driver on the
            // matching-mode path.
            _driverOperations.EndMonitorModeRead();
        }
    }
}
