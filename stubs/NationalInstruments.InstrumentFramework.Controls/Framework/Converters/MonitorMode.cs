// Stand-in for the host framework's monitor mode setting of an instrument.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Whether the instrument monitors a session owned by another process.
    /// </summary>
    /// <remarks>
    /// Enabled, Monitor, Monitoring and RFSignalAnalyzer are names for the same state: monitoring is on.
    /// </remarks>
    public enum MonitorMode
    {
        /// <summary>
        /// Monitoring is off; the instrument runs standalone.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Monitoring is on.
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// Same as <see cref="Enabled"/>.
        /// </summary>
        Monitor = Enabled,

        /// <summary>
        /// Same as <see cref="Enabled"/>.
        /// </summary>
        Monitoring = Enabled,

        /// <summary>
        /// Same as <see cref="Enabled"/>.
        /// </summary>
        RFSignalAnalyzer = Enabled,
    }
}
