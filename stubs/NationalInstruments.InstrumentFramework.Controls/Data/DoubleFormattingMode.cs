// Stand-in for the host framework's precision modes of double values.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// What the number of digits of a double formatter counts.
    /// </summary>
    public enum DoubleFormattingMode
    {
        /// <summary>
        /// Digits after the decimal separator.
        /// </summary>
        DecimalPlaces,

        /// <summary>
        /// Significant digits.
        /// </summary>
        SignificantDigits,

        /// <summary>
        /// Digits after the decimal separator, without rounding the value itself.
        /// </summary>
        UncoercedDecimalPlaces,
    }
}
