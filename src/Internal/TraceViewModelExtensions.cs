/*
 * Converts between a percentage and decibels by 20·log10(percent/100); these are extension methods
 * on trace view models that never use the view model itself.
 */
using System;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class TraceViewModelExtensions
    {
        public static double PercentToDB(this ITraceViewModel traceViewModel, double val, double axisRangeMinValue)
        {
            // Zero or negative percentages have no logarithm, so they map to the axis minimum,
            // which also floors small positive values; for example, 10% gives -20 dB, and 0.001%
            // gives -100 dB, clamped to -60 if that is the minimum.
            if (val <= 0)
            {
                return axisRangeMinValue;
            }
            else
            {
                return Math.Max(axisRangeMinValue, Math.Round(20.0 * Math.Log10(val / 100), 2, MidpointRounding.AwayFromZero));
            }
        }

        public static double DBToPercent(this ITraceViewModel traceViewModel, double val)
        {
            // Inverse of PercentToDB: -20 dB gives 10^-1·100 = 10.0%, rounded to one decimal
            // place.
            return Math.Round(Math.Pow(10, val / 20) * 100, 1, MidpointRounding.AwayFromZero);
        }
    }
}
