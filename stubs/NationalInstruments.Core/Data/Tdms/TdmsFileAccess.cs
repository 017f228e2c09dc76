// Stand-in for the host TDMS library's file access modes.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// How a TDMS file is opened.
    /// </summary>
    public enum TdmsFileAccess
    {
        /// <summary>
        /// The file is created, or replaced, and can be read and written.
        /// </summary>
        ReadWrite,
    }
}
