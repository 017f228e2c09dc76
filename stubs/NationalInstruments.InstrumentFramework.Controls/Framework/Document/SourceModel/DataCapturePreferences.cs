// Stand-in for the host framework's data capture preferences.
namespace NationalInstruments.InstrumentFramework.Document.SourceModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Settings that belong to data capture.
    /// </summary>
    public static class DataCapturePreferences
    {
        /// <summary>
        /// Gets the file extension of each capture format.
        /// </summary>
        public static IReadOnlyDictionary<DataCaptureFormat, string> FileExtensionForDataCaptureFormat { get; } = new Dictionary<DataCaptureFormat, string>
        {
            { DataCaptureFormat.None, string.Empty },
            { DataCaptureFormat.CSV, DataCaptureUtilities.CsvFileExtension },
            { DataCaptureFormat.Tdms, ".tdms" },
            { DataCaptureFormat.GZippedTdms, ".tdms.gz" },
        };
    }
}
