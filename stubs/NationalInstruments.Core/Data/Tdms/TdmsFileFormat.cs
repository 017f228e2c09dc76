// Stand-in for the host TDMS library's file format versions.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// The TDMS format version; the value is the version number written into each segment.
    /// </summary>
    public enum TdmsFileFormat
    {
        /// <summary>
        /// TDMS 2.0.
        /// </summary>
        Tdms2 = 4713,
    }
}
