using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Static class with utility methods for SI format conversions.
    /// </summary>
    static class SIFormatUtility
    {
        /// <summary>
        /// Formats the specified value to SI notation with SI symbol.
        /// </summary>
        /// <param name="decimalPlaces">Number of digits used in the SI format; a negative value uses the default SI format.</param>
        /// <param name="value">Value to be formatted.</param>
        /// <returns>Value with SI notation applied.</returns>
        public static string FormatToSINotationWithSISymbol(int decimalPlaces, object value)
        {
            string siFormat = DefaultSINotationFormat;
            if (decimalPlaces >= 0)
            {
                // Builds "{0:sN}"; for example, 3 decimal places gives "{0:s3}".
                siFormat = string.Format("{0}{1}{2}", "{0:s", decimalPlaces, "}");
            }

            string formattedValue = string.Format(EngineeringFormatInfo.Default, siFormat, value);
            // Trimming runs on both the explicit and the default format, so a requested precision
            // sets the maximum digits, not a fixed count.
            RemoveTrailingZerosFromSIFormattedValue(ref formattedValue);
            return formattedValue;
        }

        /// <summary>
        /// Gets the SI symbol component from the value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>SI symbol string.</returns>
        public static string GetSISymbol(double value)
        {
            string symbolString = string.Empty;
            // One decimal place is enough, because only the trailing prefix character is
            // inspected.
            string formattedValue = string.Format(EngineeringFormatInfo.Default, "{0:s1}", value);
            if (!string.IsNullOrEmpty(formattedValue))
            {
                char lastCharOfFormattedValue = formattedValue[formattedValue.Length - 1];
                // Compares against the '0'..'9' codes; any non-digit final character, including a
                // space or sign, is returned as the symbol.
                if (lastCharOfFormattedValue < Zero || lastCharOfFormattedValue > Nine)
                {
                    // If the last available character in string is not number, it means that its a symbol
                    symbolString = lastCharOfFormattedValue.ToString();
                }
            }
            return symbolString;
        }

        /// <summary>
        /// Only these four prefixes are scaled; any other symbol falls back to a factor of 1 in
        /// GetFactorOfSISymbol.
        /// </summary>
        private static readonly Dictionary<string, double> _symbolFactorDictionaryForSIUnits = new Dictionary<string, double>()
        {
            {EngineeringFormatInfo.Default.GigaSymbol, 1e9},
            {EngineeringFormatInfo.Default.MegaSymbol, 1e6},
            {EngineeringFormatInfo.Default.KiloSymbol, 1e3},
            {EngineeringFormatInfo.Default.MilliSymbol, 1e-3},
        };

        /// <summary>
        /// Gets the factor of SI symbol.
        /// </summary>
        /// <param name="unit">SI symbol.</param>
        /// <returns>Factor of given SI symbol.</returns>
        public static double GetFactorOfSISymbol(string unit)
        {
            // An unknown or empty symbol returns 1, so the value is left unscaled; a null key
            // makes the dictionary lookup throw.
            return _symbolFactorDictionaryForSIUnits.GetValueOrDefault(unit, 1);
        }

        /// <summary>
        /// Removes the trailing zeros from formatted numeric value.
        /// </summary>
        /// <param name="formattedValue">Formatted value.</param>
        public static void RemoveTrailingZerosFromFormattedNumericValue(ref string formattedValue)
        {
            // Uses the current culture's separator, so text formatted under a different culture is
            // left untouched.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!string.IsNullOrEmpty(formattedValue) && formattedValue.Contains(separator))
            {
                // Trims only when a separator is present, so "100" keeps its zeros while "1.500"
                // becomes "1.5" and "2.000" becomes "2".
                formattedValue = formattedValue.TrimEnd('0');
                if (formattedValue.EndsWith(separator))
                {
                    // Removes a single character, which assumes the separator is one character
                    // long.
                    formattedValue = formattedValue.Remove(formattedValue.Length - 1, 1);
                }
            }
        }


        /// <summary>
        /// Removes the trailing zeros from formatted SI value.
        /// </summary>
        /// <param name="formattedValue">formattedValue.</param>
        private static void RemoveTrailingZerosFromSIFormattedValue(ref string formattedValue)
        {
            if (!string.IsNullOrEmpty(formattedValue))
            {
                if (formattedValue.Length > 1)
                {
                    char lastCharOfFormattedValue = formattedValue[formattedValue.Length - 1];
                    // If last character is symbol( ie not digit between 1-9),
                    // remove the symbol and remove the trailing zeros since we donot need them
                    if (lastCharOfFormattedValue < One || lastCharOfFormattedValue > Nine)
                    {
                        // A final '0' passes the digit range test above, because One excludes
                        // zero. In that case there is no symbol, so nothing is stripped or
                        // re-added.
                        if (lastCharOfFormattedValue != Zero)
                        {
                            // Store the last char in order to add it back after removing trailing zeroes
                            formattedValue = formattedValue.Remove(formattedValue.Length - 1);
                        }
                        // For example, "1.500k" is trimmed to "1.5k" and "2.000M" to "2M". A
                        // single-character string is skipped by the length check.
                        RemoveTrailingZerosFromFormattedNumericValue(ref formattedValue);

                        // Add back the symbol at the end
                        if (lastCharOfFormattedValue != Zero)
                        {
                            formattedValue += lastCharOfFormattedValue;
                        }
                    }
                }
            }
        }

        #region Constants

        private const string DefaultSINotationFormat = "{0:s}";

        /// <summary>
        /// Constant of 48. This denotes '0' ascii character value
        /// </summary>
        private const int Zero = 48;

        /// <summary>
        /// Constant of 49. This denotes '1' ascii character value
        /// </summary>
        private const int One = 49;

        /// <summary>
        /// Constant of 57. This denotes '9' ascii character value
        /// </summary>
        private const int Nine = 57;
        #endregion
    }
}
