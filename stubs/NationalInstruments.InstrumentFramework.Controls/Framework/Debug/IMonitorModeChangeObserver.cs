// Stand-in for the host framework's observer of monitor mode changes.
namespace NationalInstruments.InstrumentFramework.Debug
{
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Told when instrument operations switch the monitor mode.
    /// </summary>
    public interface IMonitorModeChangeObserver
    {
        /// <summary>
        /// Called after the monitor mode changed.
        /// </summary>
        void OnMonitorModeChanged(MonitorMode newMonitorMode);
    }
}
