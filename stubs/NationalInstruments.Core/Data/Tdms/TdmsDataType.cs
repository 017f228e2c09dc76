// Stand-in for the host TDMS library's channel data types.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// The type of the raw data of a channel; the value is the TDMS type code.
    /// </summary>
    public enum TdmsDataType
    {
        /// <summary>
        /// 32-bit floating point.
        /// </summary>
        SingleFloat = 9,
    }
}
