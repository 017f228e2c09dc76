using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This is an utility class to simplify creation of standard units.
    /// </summary>
    public static class UnitsUtility
    {
        /// <summary>
        /// Creates <see cref="IUnits"/> from the provided units
        /// using <see cref="UnitsFactory.CreateMetricUnits(Units, Units, bool)"/>
        /// </summary>
        /// <param name="numeratorUnits">The numerator units.</param>
        /// <param name="denominatorUnits">The denominator units.</param>
        /// <param name="pinNumerator">This flag specifies whether or not to use
        /// the numerator units only for value conversion and display.</param>
        /// <returns>An IUnits object.</returns>
        public static IUnits CreateMetricUnits(Units numeratorUnits, Units denominatorUnits, bool pinNumerator)
        {
            // The pinNumerator flag is forwarded unchanged; this method only narrows the call to
            // the factory overload that takes both numerator and denominator units.
            return UnitsFactory.CreateMetricUnits(numeratorUnits, denominatorUnits, pinNumerator);
        }

        /// <summary>
        /// Creates <see cref="IUnits"/> from the provided units.
        /// It uses a dictionary to determine the supported
        /// metric prefixes before creating the units.
        /// </summary>
        /// <param name="inputUnit">The input unit.</param>
        /// <returns>An <see cref="IUnits"/> object.</returns>
        public static IUnits CreateMetricUnitsWithSupportedEntryPrefixes(Units inputUnit)
        {
            // Create the units and restrict the applicable metric prefixes to those in the dictionary
            _unitsPrefixesDictionary.TryGetValue(inputUnit, out IList<MetricPrefix> prefixList);
            // A unit missing from the dictionary leaves prefixList null, and that null is passed
            // on to the factory unchanged.
            return UnitsFactory.CreateMetricUnits(inputUnit, prefixList);
        }

        /// <summary>
        /// Creates integer units for the provided units.
        /// </summary>
        /// <param name="units">The input units.</param>
        /// <returns>An <see cref="IUnits"/> object.</returns>
        public static IUnits CreateIntegerUnits(Units units)
        {
            // Integer units get no prefix table; the dictionary applies only to
            // CreateMetricUnitsWithSupportedEntryPrefixes.
            return UnitsFactory.CreateIntegerUnits(units);
        }

        /// <summary>
        /// Each list gives the prefixes a user may enter for that unit, ordered from smallest to
        /// largest. Hertz runs from unity up to giga, so 2.4 GHz can be typed with a prefix but 2
        /// mHz cannot; seconds and meters run from pico up to unity only. Volts, amps and watts
        /// stop at nano, and degrees allow unity to mega. The dictionary is shared and static, so
        /// mutating a list would affect every later caller.
        /// </summary>
        private static readonly IDictionary<Units, IList<MetricPrefix>> _unitsPrefixesDictionary = new Dictionary<Units, IList<MetricPrefix>>
        {
            {
                Units.Hertz,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsUnity,
                    MetricPrefix.EqualsKilo,
                    MetricPrefix.EqualsMega,
                    MetricPrefix.EqualsGiga
                }
            },
            {
                Units.Seconds,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsPico,
                    MetricPrefix.EqualsNano,
                    MetricPrefix.EqualsMicro,
                    MetricPrefix.EqualsMilli,
                    MetricPrefix.EqualsUnity
                }
            },
            {
                Units.Degrees,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsUnity,
                    MetricPrefix.EqualsKilo,
                    MetricPrefix.EqualsMega
                }
            },
            {
                Units.Meter,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsPico,
                    MetricPrefix.EqualsNano,
                    MetricPrefix.EqualsMicro,
                    MetricPrefix.EqualsMilli,
                    MetricPrefix.EqualsUnity
                }
            },
            {
                Units.Volts,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsNano,
                    MetricPrefix.EqualsMicro,
                    MetricPrefix.EqualsMilli,
                    MetricPrefix.EqualsUnity
                }
            },
            {
                Units.Amps,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsNano,
                    MetricPrefix.EqualsMicro,
                    MetricPrefix.EqualsMilli,
                    MetricPrefix.EqualsUnity
                }
            },
            {
                Units.Watts,
                new List<MetricPrefix>
                {
                    MetricPrefix.EqualsNano,
                    MetricPrefix.EqualsMicro,
                    MetricPrefix.EqualsMilli,
                    MetricPrefix.EqualsUnity
                }
            }
        };
    }
}
