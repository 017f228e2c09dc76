// Stand-in for the host TDMS library's file options.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// How a TDMS file is written. Metadata and raw data are kept in memory until the file is
    /// saved.
    /// </summary>
    public sealed class TdmsFileOptions
    {
        /// <summary>
        /// Creates the options.
        /// </summary>
        public TdmsFileOptions(TdmsFileFormat fileFormat, TdmsFileAccess fileAccess, bool storeMetadataInBufferOption, bool storeRawDataInBufferOption, TdmsByteOrder byteOrder)
        {
            this.FileFormat = fileFormat;
            this.FileAccess = fileAccess;
        }

        /// <summary>
        /// Gets the format version written into the file.
        /// </summary>
        internal TdmsFileFormat FileFormat { get; }

        /// <summary>
        /// Gets how the file is opened.
        /// </summary>
        internal TdmsFileAccess FileAccess { get; }
    }
}
