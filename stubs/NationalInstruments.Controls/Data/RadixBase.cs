// Stand-in for the host controls' number bases; the value is the base.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// The base integers are shown in; the value is the base itself.
    /// </summary>
    public enum RadixBase
    {
        /// <summary>
        /// Base 16.
        /// </summary>
        Hexadecimal = 16,
    }
}
