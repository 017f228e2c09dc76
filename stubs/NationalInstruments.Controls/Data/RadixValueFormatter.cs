// Stand-in for the host controls' formatter of integers in another base.
using System;
using System.Globalization;
using System.Windows;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Shows numbers as integers in a base such as hexadecimal; 255 gives "FF".
    /// </summary>
    public class RadixValueFormatter : ValueFormatter
    {
        private readonly RadixBase radixBase;

        /// <summary>
        /// Creates a formatter for the base.
        /// </summary>
        public RadixValueFormatter(RadixBase radixBase)
        {
            this.radixBase = radixBase;
        }

        /// <summary>
        /// Parses an integer written in the base.
        /// </summary>
        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            long number = Convert.ToInt64(value.Trim(), (int)this.radixBase);
            return (TData)Convert.ChangeType(number, typeof(TData), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the value, truncated to an integer, in the base.
        /// </summary>
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            long number = (long)Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return Convert.ToString(number, (int)this.radixBase).ToUpperInvariant();
        }

        /// <summary>
        /// Creates a formatter for the same base.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new RadixValueFormatter(this.radixBase);
        }
    }
}
