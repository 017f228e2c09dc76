/*
 * Tests for the SI formatting helpers behind the value formatters and for the mapping from
 * power-unit strings to Units. All tests run under the invariant culture, so '.' is the decimal
 * separator in both formatted output and double.Parse. The round-trip theory ties the three SI
 * helpers together: format a value, strip the symbol, and multiply by that symbol's factor to
 * recover the original.
 */
using System.Globalization;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Value formatting: the SI helpers the formatters rest on, and the power-unit lookup.
    /// </summary>
    public class ValueFormattingTests
    {
        public ValueFormattingTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test and pins
            // the separator the expected strings assume.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void FormatsWithSISymbolAndTrimsTrailingZeros()
        {
            // 1.5e6 is scaled to 1.5 with the symbol appended, and the zeros left after the
            // separator are trimmed.
            Assert.Equal("1.5M", SIFormatUtility.FormatToSINotationWithSISymbol(3, 1.5e6));
            Assert.Equal("M", SIFormatUtility.GetSISymbol(2.4e6));
        }

        [Fact]
        public void ScalesKnownSymbolsAndLeavesOthersUnscaled()
        {
            Assert.Equal(1e6, SIFormatUtility.GetFactorOfSISymbol("M"));
            // A symbol with no known factor gives 1, so the value stays unscaled.
            Assert.Equal(1, SIFormatUtility.GetFactorOfSISymbol("x"));
        }

        [Theory]
        [InlineData(2.5e9)]
        [InlineData(2.5e3)]
        [InlineData(2.5e-3)]
        [InlineData(2.5)]
        public void SISymbolOfAFormattedValueScalesItBack(double value)
        {
            // The relative frequency axis divides by the factor of the symbol it shows.
            string formatted = SIFormatUtility.FormatToSINotationWithSISymbol(3, value);
            string symbol = SIFormatUtility.GetSISymbol(value);
            // Cuts the symbol off the end to leave only the numeric part, which is parsed with the
            // same invariant culture.
            double number = double.Parse(formatted.Substring(0, formatted.Length - symbol.Length), CultureInfo.InvariantCulture);
            // The third argument compares to 12 decimal places, which absorbs floating-point
            // rounding from the division and multiplication.
            Assert.Equal(value, number * SIFormatUtility.GetFactorOfSISymbol(symbol), 12);
        }

        [Theory]
        [InlineData("1.500", "1.5")]
        [InlineData("2.000", "2")]
        [InlineData("100", "100")]
        public void RemovesTrailingZerosOnlyAfterASeparator(string formatted, string expected)
        {
            // "100" has no separator, so its zeros belong to the integer part and stay.
            SIFormatUtility.RemoveTrailingZerosFromFormattedNumericValue(ref formatted);
            Assert.Equal(expected, formatted);
        }

        [Fact]
        public void MapsPowerUnitStringsAndFallsBackToDefault()
        {
            Assert.Equal(Units.DecibelMilliWatts, "dBm".GetUnitsForPowerUnitsStringValue());
            Assert.Equal(Units.Volts, "V".GetUnitsForPowerUnitsStringValue());
            // An unrecognized string yields default(Units) rather than throwing.
            Assert.Equal(default(Units), "furlongs".GetUnitsForPowerUnitsStringValue());
        }
    }
}
