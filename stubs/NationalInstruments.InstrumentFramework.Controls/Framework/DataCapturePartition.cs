// Stand-in for the host framework's data capture file partitioning choices.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// How captured data is split into files.
    /// </summary>
    public enum DataCapturePartition
    {
        /// <summary>
        /// One file for the instrument.
        /// </summary>
        OneFile,

        /// <summary>
        /// One file per measurement.
        /// </summary>
        OneFilePerMeasurement,

        /// <summary>
        /// One file per trace.
        /// </summary>
        OneFilePerTrace,
    }
}
