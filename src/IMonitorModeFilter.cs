namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Filter used when registering for monitoring snapshots.
    /// </summary>
    public interface IMonitorModeFilter
    {
        /// <summary>
        /// Mode to monitor.
        /// </summary>
        string ModeFilterValue { get; }

        /// <summary>
        /// Measurement to monitor.
        /// </summary>
        string MeasurementFilterValue { get; }

        /// <summary>
        /// Indicates if mode filter is enabled.
        /// </summary>
        bool ModeFilterEnabled { get; }
        
        /// <summary>
        /// Indicates if measurement filter is enabled.
        /// </summary>
        bool MeasurementFilterEnabled { get; }

        /// <summary>
        /// Used only when PortFilterEnabled is true, in the same way the mode and measurement
        /// values depend on their flags.
        /// </summary>
        string PortFilterValue { get; }

        /// <summary>
        /// When false, snapshots from every port pass through the filter.
        /// </summary>
        bool PortFilterEnabled { get; }
        
        /// <summary>
        /// Update Mode filter attributes.
        /// </summary>
        /// <param name="driverOperations">RFSigAn Driver Ops.</param>
        /// <param name="deviceName">Device Name.</param>
        /// <param name="pinMapService">PinMapService.</param>
        void UpdateDeviceDependentMonitorModeFilterSettings(IDriverOperations driverOperations, string deviceName, IPinMapService pinMapService);
    }
}
