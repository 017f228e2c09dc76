using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Strategy used while monitoring is on but no session to monitor exists yet. There is nothing
    /// to configure, query, acquire or read; only the monitor mode settings are kept in step with
    /// the driver, so they apply as soon as a session appears.
    /// </summary>
    internal sealed class WaitingForSessionsStrategy : IDebugModeStrategy
    {
        private readonly IDriverOperations _driverOperations;

        public WaitingForSessionsStrategy(IDriverOperations driverOperations)
        {
            _driverOperations = driverOperations;
        }

        /// <summary>
        /// No acquisition is started while waiting, so none is ever waited on.
        /// </summary>
        public bool WaitingOnExecute
        {
            get { return false; }
        }

        /// <summary>
        /// The instrument keeps running while it waits, whatever the run mode.
        /// </summary>
        public bool ShouldStop(RunMode runMode)
        {
            return false;
        }

        public void Execute(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver)
        {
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

        /// <summary>
        /// Changed monitor mode settings are passed to the driver straight away, as in monitor mode.
        /// </summary>
        public void UpdateImmediateAttributes(IInstrumentMemento instrumentMemento, IEnumerable<IAttribute> changedAttributes)
        {
            if (changedAttributes.Any())
            {
                instrumentMemento.ConfigureMonitorModeSettings(_driverOperations);
            }
        }

        /// <summary>
        /// Every result shown so far came from before the wait began, so all of them are cleared.
        /// The monitor mode settings are then passed to the driver.
        /// </summary>
        public void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento)
        {
            instrumentMemento.ActiveMode.ClearResults(false);
            instrumentMemento.ConfigureMonitorModeSettings(_driverOperations);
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
    }
}
