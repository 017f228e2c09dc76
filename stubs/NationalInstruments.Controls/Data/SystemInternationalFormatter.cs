// Stand-in for the host controls' SI formatter: formats with an SI prefix ("1.23k") and parses prefixed text back.
using System;
using System.Globalization;
using System.Windows;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Formats numbers scaled to an SI prefix, the scaled number formatted with the format string:
    /// 1234.5 with "F2" gives "1.23k". Parses numbers with or without a prefix: "2M" gives 2e6.
    /// </summary>
    public class SystemInternationalFormatter : GeneralValueFormatter
    {
        /// <summary>
        /// Prefix symbols from 1e-24 to 1e24 in steps of 1e3; the blank stands for no prefix.
        /// </summary>
        private const string PrefixSymbols = "yzafpn\u00b5m kMGTPEZY";

        /// <summary>
        /// Parses text with an optional SI prefix; throws when the text is not a number.
        /// </summary>
        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            CultureInfo culture = args?.Culture ?? CultureInfo.CurrentCulture;
            if (!TryParseNumber(value, culture, out double number))
            {
                throw new FormatException($"'{value}' is not a number.");
            }

            return (TData)Convert.ChangeType(number, typeof(TData), culture);
        }

        /// <summary>
        /// Parses text with an optional SI prefix and tells whether it could.
        /// </summary>
        public override bool TryParse<TData>(string value, ValuePresenterArgs args, out TData parsedValue)
        {
            CultureInfo culture = args?.Culture ?? CultureInfo.CurrentCulture;
            if (!TryParseNumber(value, culture, out double number))
            {
                parsedValue = default;
                return false;
            }

            parsedValue = (TData)Convert.ChangeType(number, typeof(TData), culture);
            return true;
        }

        /// <summary>
        /// Formats the value scaled to its SI prefix, followed by the prefix symbol.
        /// </summary>
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            CultureInfo culture = args?.Culture ?? CultureInfo.CurrentCulture;
            return EngineeringFormatInfo.Default.Format("s" + this.Format, Convert.ToDouble(value, culture), culture);
        }

        /// <summary>
        /// Creates a formatter with the same format string.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new SystemInternationalFormatter { Format = this.Format };
        }

        private static bool TryParseNumber(string text, CultureInfo culture, out double number)
        {
            text = text?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                number = 0;
                return false;
            }

            if (double.TryParse(text, NumberStyles.Float, culture, out number))
            {
                return true;
            }

            // "u" and the Greek mu are accepted for micro.
            char symbol = text[text.Length - 1];
            int index = symbol == 'u' || symbol == '\u03bc' ? PrefixSymbols.IndexOf('\u00b5') : PrefixSymbols.IndexOf(symbol);
            if (index < 0 || !double.TryParse(text.Substring(0, text.Length - 1).TrimEnd(), NumberStyles.Float, culture, out number))
            {
                number = 0;
                return false;
            }

            number = Scale(number, (index - 8) * 3);
            return true;
        }

        /// <summary>
        /// Multiplies the value by 10 to the exponent.
        /// </summary>
        private static double Scale(double value, int exponent)
        {
            return exponent >= 0 ? value * Math.Pow(10, exponent) : value / Math.Pow(10, -exponent);
        }
    }
}
