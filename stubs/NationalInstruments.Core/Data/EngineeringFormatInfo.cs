// Stand-in for the host's format provider for SI (engineering) notation.
using System;
using System.Globalization;

namespace NationalInstruments
{
    /// <summary>
    /// Formats numbers with an SI prefix symbol through the "s" format: "{0:s}" gives the general
    /// format of the scaled value, "{0:sN}" gives N decimal places; 1234.5 with "s2" gives "1.23k".
    /// Other formats are passed on to the value, all with the culture given as the format provider, else the
    /// current culture.
    /// </summary>
    public sealed class EngineeringFormatInfo : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Prefix symbols from 1e-24 to 1e24 in steps of 1e3; the blank stands for no prefix.
        /// </summary>
        private const string PrefixSymbols = "yzafpn\u00b5m kMGTPEZY";

        private const int LargestExponent = 24;

        private EngineeringFormatInfo()
        {
        }

        /// <summary>
        /// Gets the shared instance.
        /// </summary>
        public static EngineeringFormatInfo Default { get; } = new EngineeringFormatInfo();

        /// <summary>
        /// Gets the symbol of 1e9.
        /// </summary>
        public string GigaSymbol => "G";

        /// <summary>
        /// Gets the symbol of 1e6.
        /// </summary>
        public string MegaSymbol => "M";

        /// <summary>
        /// Gets the symbol of 1e3.
        /// </summary>
        public string KiloSymbol => "k";

        /// <summary>
        /// Gets the symbol of 1e-3.
        /// </summary>
        public string MilliSymbol => "m";

        /// <summary>
        /// Returns this instance as the custom formatter.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        /// <summary>
        /// Formats a value; see the class summary for the "s" format.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            CultureInfo culture = formatProvider as CultureInfo ?? CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(format) || format[0] != 's')
            {
                return arg is IFormattable formattable ? formattable.ToString(format, culture) : Convert.ToString(arg, culture);
            }

            double value;
            if (arg is string text)
            {
                if (!double.TryParse(text, NumberStyles.Float, culture, out value))
                {
                    return text;
                }
            }
            else
            {
                value = Convert.ToDouble(arg, culture);
            }

            string precision = format.Substring(1);
            string mantissaFormat = precision.Length == 0 ? "G" : char.IsDigit(precision[0]) ? "F" + precision : precision;
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
            {
                return value.ToString(mantissaFormat, culture);
            }

            int exponent = GetEngineeringExponent(value);
            string mantissa = Scale(value, exponent).ToString(mantissaFormat, culture);
            if (Math.Abs(double.Parse(mantissa, NumberStyles.Float, culture)) >= 1000 && exponent < LargestExponent)
            {
                exponent += 3;
                mantissa = Scale(value, exponent).ToString(mantissaFormat, culture);
            }

            return exponent == 0 ? mantissa : mantissa + PrefixSymbols[(exponent / 3) + 8];
        }

        /// <summary>
        /// Returns the multiple of three of the decimal exponent, within the prefix table.
        /// </summary>
        private static int GetEngineeringExponent(double value)
        {
            double magnitude = Math.Abs(value);
            int exponent = (int)Math.Floor(Math.Log10(magnitude));
            if (magnitude >= Math.Pow(10, exponent + 1))
            {
                exponent++;
            }
            else if (magnitude < Math.Pow(10, exponent))
            {
                exponent--;
            }

            int engineeringExponent = (int)Math.Floor(exponent / 3.0) * 3;
            return Math.Clamp(engineeringExponent, -LargestExponent, LargestExponent);
        }

        /// <summary>
        /// Divides the value by 10 to the exponent.
        /// </summary>
        private static double Scale(double value, int exponent)
        {
            return exponent >= 0 ? value / Math.Pow(10, exponent) : value * Math.Pow(10, -exponent);
        }
    }
}
