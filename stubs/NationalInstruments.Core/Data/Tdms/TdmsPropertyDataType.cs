// Stand-in for the host TDMS library's property data types.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// The type of a property value; the value is the TDMS type code.
    /// </summary>
    public enum TdmsPropertyDataType
    {
        /// <summary>
        /// 64-bit floating point.
        /// </summary>
        Double = 10,

        /// <summary>
        /// UTF-8 text.
        /// </summary>
        String = 0x20,
    }
}
