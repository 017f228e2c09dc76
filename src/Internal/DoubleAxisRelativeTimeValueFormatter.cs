/*
 * Formats x-axis values as times, treating each value as a sample index: the fixed time offset is
 * added to the index times the sample interval, and the result is printed in SI notation. A
 * separate settable Offset converts between absolute and relative positions and does not affect
 * the formatted text.
 */
using System;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    ///   A value formatter used mainly for x axis relative sample
    ///   based time.
    /// </summary>
    internal sealed class DoubleAxisRelativeTimeValueFormatter : GeneralValueFormatter, IXAxisOffsetProvider<double>
    {
        /// <summary>
        /// Digits after the decimal point in the SI-formatted label.
        /// </summary>
        private const int DecimalPlaces = 1;

        private readonly double _timeOffset;
        private readonly double _sampleInterval;

        /// <summary>
        ///   Creates a new instance of 
        ///   DoubleAxisRelativeTimeValueFormatter.
        /// </summary>
        /// <param name="timeOffset">initial time offset.</param>
        /// <param name="sampleInterval">sample interval.</param>
        public DoubleAxisRelativeTimeValueFormatter(double timeOffset, double sampleInterval)
        {
            _timeOffset = timeOffset;
            _sampleInterval = sampleInterval;
        }

        /// <inheritdoc />
        public double Offset { get; set; }

        /// <inheritdoc />
        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            return default;
        }

        /// <inheritdoc />
        public override bool TryParse<TData>(string value, ValuePresenterArgs args, out TData parsedValue)
        {
            parsedValue = default;
            return true;
        }

        /// <inheritdoc />
        public double ConvertAbsoluteToRelative(double value)
        {
            // ConvertRelativeToAbsolute subtracts the same Offset, so the two calls undo each
            // other. For example, Offset 5 turns 10 into 15 and back into 10.
            return value + Offset;
        }

        /// <inheritdoc />
        public double ConvertRelativeToAbsolute(double value)
        {
            return value - Offset;
        }

        /// <inheritdoc />
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            // Example: offset 0.001, interval 1e-6 and index 500 give 0.001 + 0.0005 = 0.0015
            // before SI formatting.
            var sampleIndex = Convert.ToDouble(value);
            var sampleTime = _sampleInterval * sampleIndex;
            var dataValue = _timeOffset + sampleTime;
            return SIFormatUtility.FormatToSINotationWithSISymbol(DecimalPlaces, dataValue);
        }

        /// <inheritdoc />
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            // The clone receives the construction-time offset and interval; Offset is not copied
            // and stays at its default in the new instance.
            return new DoubleAxisRelativeTimeValueFormatter(_timeOffset, _sampleInterval);
        }
    }
}
