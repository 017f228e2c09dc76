// Stand-in for the host controls' formatter that uses a .NET format string.
using System;
using System.Globalization;
using System.Windows;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Formats values with a .NET format string such as "F2" or "G5".
    /// </summary>
    public class GeneralValueFormatter : ValueFormatter
    {
        /// <summary>
        /// Creates a formatter with the general format.
        /// </summary>
        public GeneralValueFormatter()
        {
        }

        /// <summary>
        /// Creates a formatter with the given format string.
        /// </summary>
        public GeneralValueFormatter(string format)
        {
            this.Format = format;
        }

        /// <summary>
        /// Gets or sets the format string; null means the general format.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Formats the value with the format string and the culture of the arguments.
        /// </summary>
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            CultureInfo culture = args?.Culture ?? CultureInfo.CurrentCulture;
            return value is IFormattable formattable ? formattable.ToString(this.Format, culture) : Convert.ToString(value, culture);
        }

        /// <summary>
        /// Creates a formatter with the same format string.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new GeneralValueFormatter(this.Format);
        }
    }
}
