namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This coercion method clamps values so it is between a <paramref name="minimum"/> and <paramref name="maximum"/>.
    /// </summary>
    public class DoubleArrayCoerceIntoRangeStrategy : ICoercionStrategy<double>
    {
        /// <inheritdoc />
        public void Coerce(double[] array, double minimum, double maximum)
        {
            // Clamps in place, so the caller's array itself changes and nothing new is returned.
            // An empty array is left as it is.
            for (int i = 0; i < array.Length; i++)
            {
                // The out value from the coercion is dropped, so callers can't tell which elements
                // were clamped.
                array[i] = MathUtility.CoerceIntoRange(minimum, maximum, array[i], out _);
            }
        }
    }
}
