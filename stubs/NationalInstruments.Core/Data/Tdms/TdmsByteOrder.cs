// Stand-in for the host TDMS library's byte orders.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// The byte order of the numbers in a TDMS file.
    /// </summary>
    public enum TdmsByteOrder
    {
        /// <summary>
        /// Least significant byte first.
        /// </summary>
        LittleEndian,
    }
}
