// Stand-in for the host framework's data capture helpers.
namespace NationalInstruments.InstrumentFramework.Document.SourceModel
{
    /// <summary>
    /// Values shared by data capture code.
    /// </summary>
    public static class DataCaptureUtilities
    {
        /// <summary>
        /// The extension of CSV capture files.
        /// </summary>
        public const string CsvFileExtension = ".csv";
    }
}
