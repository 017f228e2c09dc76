// Stand-in for the host framework's data capture file formats.
namespace NationalInstruments.InstrumentFramework.Document.SourceModel
{
    /// <summary>
    /// File format of a data capture.
    /// </summary>
    public enum DataCaptureFormat
    {
        /// <summary>
        /// No capture.
        /// </summary>
        None,

        /// <summary>
        /// Comma-separated text.
        /// </summary>
        CSV,

        /// <summary>
        /// TDMS.
        /// </summary>
        Tdms,

        /// <summary>
        /// Gzip-compressed TDMS.
        /// </summary>
        GZippedTdms,
    }
}
