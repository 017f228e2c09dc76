using NationalInstruments.Common;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Maps power unit strings to the Units enum.
    /// </summary>
    public static class PowerUnitsUtility
    {
        /// <summary>
        /// Keys are compared case-sensitively, and "Volts" and "V" both map to Volts.
        /// </summary>
        private static readonly Dictionary<string , Units> _powerUnitsDictionary = new Dictionary<string, Units>
        {
            {"dBm", Units.DecibelMilliWatts},
            {"dBm/Hz", Units.DecibelMilliWattsPerHertz},
            {"dBW", Units.DecibelWatt},
            {"dBV", Units.DecibelVolt},
            {"dBmV", Units.DecibelMilliVolt},
            {"dBuV", Units.DecibelMicroVolt},
            {"W",Units.Watts},
            {"Volts", Units.Volts},
            {"Volts Squared", Units.VoltsSquared},
            {"VoltsPeakToPeak", Units.VoltsPeakToPeak},
            {"V", Units.Volts}
        };

        /// <summary>
        /// The dictionary uses <see cref="Units"/> to return the enum associated with the given unit.
        /// </summary>
        /// <param name="powerUnitEnumString">
        /// The power units as a string.
        /// </param>
        /// <returns>The <see cref="Units"/> value.</returns>
        public static Units GetUnitsForPowerUnitsStringValue(this string powerUnitEnumString)
        {
            // An unknown string returns default(Units) rather than throwing, and a null string
            // throws.
            return _powerUnitsDictionary.GetValueOrDefault(powerUnitEnumString);
        }

        /// <summary>
        /// The noop conversion used across instrument plugins to replace an actual conversion of units.
        /// </summary>
        /// <param name="fromUnits">The original <see cref="Units"/> of the value</param>
        /// <param name="toUnits">The to <see cref="Units"/> that the should be converted to</param>
        /// <param name="value">The value to be converted</param>
        /// <returns>The original value provided that there is no actual conversion in REST or LabVIEW.</returns>
        public static double NoopUnitConverter(Units fromUnits, Units toUnits, double value)
        {
            // Returns the value as given whatever the two units are.
            return value;
        }
    }
}
