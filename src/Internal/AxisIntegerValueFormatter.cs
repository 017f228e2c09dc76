/*
 * Formats axis values as whole-number strings and shifts long x-axis values by Offset. Parsing
 * yields the default value, and TryParse always reports success.
 */
using System;
using System.Windows;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a value formatter.
    /// </summary>
    internal sealed class AxisIntegerValueFormatter : ValueFormatter, IXAxisOffsetProvider<long>
    {
        /// <summary>
        /// Gets or sets the axis offset value.
        /// </summary>
        public double Offset { get; set; }

        /// <inheritdoc />
        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            return default(TData);
        }

        /// <inheritdoc />
        public override bool TryParse<TData>(string value, ValuePresenterArgs args, out TData parsedValue)
        {
            parsedValue = default(TData);
            return true;
        }

        /// <inheritdoc />
        public long ConvertAbsoluteToRelative(long value)
        {
            // Offset is truncated toward zero on every call. For example, Offset 2.7 shifts by 2,
            // so 10 becomes 12, and ConvertRelativeToAbsolute turns 12 back into 10.
            return value + (long)Offset;
        }

        /// <inheritdoc />
        public long ConvertRelativeToAbsolute(long value)
        {
            return value - (long)Offset;
        }

        /// <inheritdoc />
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            // Format to integer string
            return Convert.ToInt64(DataConverter.Convert<double>(value)).ToString();
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
        {
            // The new instance starts with Offset at zero, and this method copies nothing from the
            // current one.
            return new AxisIntegerValueFormatter();
        }
    }
}
