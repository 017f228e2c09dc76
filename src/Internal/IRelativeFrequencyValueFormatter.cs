namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Converts frequencies between absolute values and values relative to an offset.
    /// </summary>
    internal interface IRelativeFrequencyValueFormatter
    {
        /// <summary>
        /// Converts the absolute frequency to relative formatted value.
        /// </summary>
        /// <typeparam name="TData">The type of the object.</typeparam>
        /// <param name="absoluteFreq">The absolute frequency.</param>
        /// <returns>The formatted value.</returns>
        double ConvertAbsoluteFreqToRelativeFreq<TData>(TData absoluteFreq);

        /// <summary>
        /// Converts the relative frequency to absolute formatted value.
        /// </summary>
        /// <typeparam name="TData">The type of the object.</typeparam>
        /// <param name="relativeFreq">The relative frequency.</param>
        /// <returns>The formatted value.</returns>
        double ConvertRelativeFreqToAbsoluteFreq<TData>(TData relativeFreq);
    }
}
