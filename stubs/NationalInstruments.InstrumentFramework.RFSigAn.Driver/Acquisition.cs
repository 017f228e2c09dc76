// Stand-in for the driver layer's snapshot of a completed acquisition, which sessions that monitor a device read.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A completed acquisition of one session: its mode, the settings it ran with and its results.
    /// </summary>
    internal sealed class Acquisition
    {
        /// <summary>
        /// Keeps copies of the settings and results of the acquisition that <paramref name="session"/> completed in
        /// <paramref name="mode"/>.
        /// </summary>
        public Acquisition(DriverOperations session, string mode, IDictionary<string, object> settings, IDictionary<string, object> results)
        {
            this.Session = session;
            this.Mode = mode;
            this.Settings = new Dictionary<string, object>(settings);
            this.Results = new Dictionary<string, object>(results);
        }

        /// <summary>
        /// Gets the session that acquired.
        /// </summary>
        public DriverOperations Session { get; }

        /// <summary>
        /// Gets the mode it acquired in.
        /// </summary>
        public string Mode { get; }

        /// <summary>
        /// Gets the settings it acquired with.
        /// </summary>
        public Dictionary<string, object> Settings { get; }

        /// <summary>
        /// Gets its results.
        /// </summary>
        public Dictionary<string, object> Results { get; }

        /// <summary>
        /// Gets whether the acquisition passes the filter: it ran in the mode, ran the measurement (the measurement was
        /// enabled) and used the port that the filter names, of those the filter has enabled.
        /// </summary>
        public bool Passes(IMonitorModeFilter filter)
        {
            return (!filter.ModeFilterEnabled || this.Mode == filter.ModeFilterValue)
                && (!filter.MeasurementFilterEnabled || (bool)this.Read(filter.MeasurementFilterValue + ".Enabled"))
                && (!filter.PortFilterEnabled || (string)this.Read(SpecAn.SelectedPorts) == filter.PortFilterValue);
        }

        private object Read(string tag)
        {
            return this.Settings.TryGetValue(tag, out var value) ? value : SpecAn.Defaults[tag];
        }
    }
}
