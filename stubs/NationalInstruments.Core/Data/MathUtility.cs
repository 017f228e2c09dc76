// Stand-in for the host's numeric helpers.
namespace NationalInstruments
{
    /// <summary>
    /// Numeric helpers.
    /// </summary>
    public static class MathUtility
    {
        /// <summary>
        /// Clamps a value into [minimum, maximum] and tells whether it had to be changed.
        /// </summary>
        public static double CoerceIntoRange(double minimum, double maximum, double value, out bool coerced)
        {
            double result = value < minimum ? minimum : value > maximum ? maximum : value;
            coerced = !result.Equals(value);
            return result;
        }
    }
}
