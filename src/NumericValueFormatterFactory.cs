using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// <see cref="NumericValueFormatterFactory"/> is a central class that is used to create a value formatter for numeric attribute.
    /// </summary>
    public static class NumericValueFormatterFactory
    {
        /// <summary>
        /// Creates a value formatter that formats a value with fixed precision. Generally units will be in scientific notation.
        /// Note: any value sent to this formatter will adopt the units of the Metric.
        /// </summary>
        /// <param name="numberOfDecimalPlacesInSIValue">Specifies the number of decimal places in SI Value.</param>
        public static INumericValueFormatter CreateFixedPrecisionSIValueFormatter(int numberOfDecimalPlacesInSIValue)
        {
            // Builds fresh metric units on every call, so formatters created here never share a
            // units instance.
            return new FixedPrecisionSIValueFormatter(UnitsFactory.CreateMetricUnits(), numberOfDecimalPlacesInSIValue);
        }

        /// <summary>
        /// Creates a value formatter that formats a value seen in a data unit format. Note: any value sent to this formatter needs to already be in 
        /// a format supported by MetricValueFormat.
        /// </summary>
        public static INumericValueFormatter CreateFrequencyValueFormatter()
        {
            // Passes only the frequency units with their supported entry prefixes, so input that
            // uses other prefixes is outside what this formatter is set up for.
            return new FrequencyValueFormatter(UnitsUtility.CreateMetricUnitsWithSupportedEntryPrefixes(Units.Frequency));
        }

        /// <summary>
        /// Creates a value formatter that formats a value as a hexadecimal. Note: any value sent to this formatter needs to already be a double.
        /// The double will be cast as a long and then formatted as a % with the long in HEX.
        /// </summary>
        public static INumericValueFormatter CreateHexadecimalValueFormatter()
        {
            // Takes no units, because the hexadecimal output has no SI scaling to apply.
            return new HexadecimalValueFormatter();
        }
    }
}
