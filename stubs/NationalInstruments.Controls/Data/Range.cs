// Stand-in for the host controls' range creation helper.
using System.Collections.Generic;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Creates ranges.
    /// </summary>
    public static class Range
    {
        /// <summary>
        /// Creates the range from minimum to maximum; fails, giving the default range, when the
        /// minimum is larger than the maximum.
        /// </summary>
        public static bool TryCreate<T>(T minimum, T maximum, out Range<T> range)
        {
            if (Comparer<T>.Default.Compare(minimum, maximum) > 0)
            {
                range = default;
                return false;
            }

            range = new Range<T>(minimum, maximum);
            return true;
        }
    }
}
