// Stand-in for the host framework's tolerant number comparisons.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    using System;

    /// <summary>
    /// Compares doubles, treating values within a small relative tolerance as equal.
    /// </summary>
    public static class EqualityUtility
    {
        private const double RelativeTolerance = 1e-9;

        /// <summary>
        /// True when <paramref name="value"/> is below <paramref name="limit"/> by more than the tolerance.
        /// </summary>
        public static bool LesserThanWithTolerance(double value, double limit)
        {
            return value < limit - Tolerance(value, limit);
        }

        /// <summary>
        /// True when <paramref name="value"/> is above <paramref name="limit"/> by more than the tolerance.
        /// </summary>
        public static bool GreaterThanWithTolerance(double value, double limit)
        {
            return value > limit + Tolerance(value, limit);
        }

        private static double Tolerance(double value, double limit)
        {
            return RelativeTolerance * Math.Max(1.0, Math.Max(Math.Abs(value), Math.Abs(limit)));
        }
    }
}
