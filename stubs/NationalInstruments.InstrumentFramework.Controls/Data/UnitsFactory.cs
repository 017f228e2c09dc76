// Stand-in for the host framework's factory of units.
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates units.
    /// </summary>
    public static class UnitsFactory
    {
        /// <summary>
        /// Creates metric units without a unit.
        /// </summary>
        public static IUnits CreateMetricUnits()
        {
            return new MetricUnits(Units.None, Units.None, false, null);
        }

        /// <summary>
        /// Creates metric units of a unit; values may be entered with any prefix.
        /// </summary>
        public static IUnits CreateMetricUnits(Units units)
        {
            return new MetricUnits(units, Units.None, false, null);
        }

        /// <summary>
        /// Creates metric units of a unit whose values may be entered with the given prefixes;
        /// null allows any prefix.
        /// </summary>
        public static IUnits CreateMetricUnits(Units units, IList<MetricPrefix> entryPrefixes)
        {
            return new MetricUnits(units, Units.None, false, entryPrefixes);
        }

        /// <summary>
        /// Creates metric units of numerator over denominator; a pinned numerator is shown alone.
        /// </summary>
        public static IUnits CreateMetricUnits(Units numeratorUnits, Units denominatorUnits, bool pinNumerator)
        {
            return new MetricUnits(numeratorUnits, denominatorUnits, pinNumerator, null);
        }

        /// <summary>
        /// Creates units of whole numbers, entered without a prefix.
        /// </summary>
        public static IUnits CreateIntegerUnits(Units units)
        {
            return new MetricUnits(units, Units.None, false, new[] { MetricPrefix.EqualsUnity });
        }
    }
}
