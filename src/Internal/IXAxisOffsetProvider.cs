namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Converts values between absolute frequency and frequency relative to Offset. For example,
    /// with an Offset of 1e9, an absolute value of 1.001e9 becomes 1e6 relative.
    /// </summary>
    public interface IXAxisOffsetProvider<T>
    {
        /// <summary>
        /// The two conversions should be inverses for the same Offset, so changing Offset changes
        /// every converted value.
        /// </summary>
        double Offset { get; set; }

        /// <summary>
        /// This conversion is to be used when there is a need to convert the absolute value of Frequency 
        /// to a value with respect to the offset.
        /// </summary>
        /// <param name="value">The given value.</param>
        /// <returns>The formated value that is offset.</returns>
        T ConvertAbsoluteToRelative(T value);

        /// <summary>
        /// This conversion is to be used when there is a need to convert a frequency value with respect to an offset 
        /// to the absolute value of frequency.
        /// </summary>
        /// <param name="value">A frequency value with respect to offset.</param>
        /// <returns>The formatted value of frequency with respect to offset.</returns>
        T ConvertRelativeToAbsolute(T value);
    }
}
