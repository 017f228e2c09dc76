using NationalInstruments.Controls;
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

        /// <summary>
        /// Creates a value formatter that shows a double with the given number of decimal places or significant digits,
        /// plain or with an SI prefix.
        /// </summary>
        /// <param name="units">The units of the values.</param>
        /// <param name="formattingMode">Whether numberOfDigits counts decimal places or significant digits.</param>
        /// <param name="numberOfDigits">The number of decimal places or significant digits.</param>
        /// <param name="metricValueFormat">Whether values are scaled to an SI prefix.</param>
        /// <param name="lengthToFit">Width, in characters, the editing control keeps free for the value; -1 for none.
        /// The formatted text does not depend on it.</param>
        /// <param name="matchLength">Whether the editing control keeps exactly that width. The formatted text does not
        /// depend on it.</param>
        public static DoubleValueFormatter CreateDoubleValueFormatter(IUnits units, DoubleFormattingMode formattingMode, int numberOfDigits, MetricValueFormat metricValueFormat, int lengthToFit, bool matchLength)
        {
            return new DoubleValueFormatter(units, formattingMode, numberOfDigits, metricValueFormat);
        }

        /// <summary>
        /// Creates a value formatter that shows a double with the given number of significant digits and an SI prefix,
        /// for example 1.23 M for 1234567 with three digits.
        /// </summary>
        /// <param name="units">The units of the values.</param>
        /// <param name="numberOfSignificantDigits">The number of significant digits.</param>
        public static DoubleValueFormatter CreateSignificantDigitsDoubleValueFormatter(IUnits units, int numberOfSignificantDigits)
        {
            return new DoubleValueFormatter(units, DoubleFormattingMode.SignificantDigits, numberOfSignificantDigits, MetricValueFormat.EngineeringNotation);
        }
    }
}
