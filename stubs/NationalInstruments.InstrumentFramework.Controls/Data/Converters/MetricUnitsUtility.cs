// Stand-in for the host framework's metric unit helpers.
using System;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Helpers for metric units.
    /// </summary>
    public static class MetricUnitsUtility
    {
        /// <summary>
        /// Returns the power of ten of the metric prefix that fits the value: 2.4e9 gives 9,
        /// 1234 gives 3, 0.05 gives -3; zero and non-finite values give 0.
        /// </summary>
        public static int GetMetricExponent(double value)
        {
            double magnitude = Math.Abs(value);
            if (magnitude == 0 || double.IsNaN(magnitude) || double.IsInfinity(magnitude))
            {
                return 0;
            }

            int exponent = (int)Math.Floor(Math.Log10(magnitude));
            if (magnitude >= Math.Pow(10, exponent + 1))
            {
                exponent++;
            }
            else if (magnitude < Math.Pow(10, exponent))
            {
                exponent--;
            }

            return (int)Math.Floor(exponent / 3.0) * 3;
        }
    }
}
