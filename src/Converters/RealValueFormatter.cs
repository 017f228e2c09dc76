using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
    /// Provides converter for the real values in AxisView.
    /// </summary>
    public class RealValueFormatter : ValueFormatter
    {
        /// <summary>
        /// Represents a decimal notation string that includes all digits before the decimal point
        /// and represents any fractional part of the number using the maximum number of decimal
        /// places available.
        /// </summary>
        private const string DefaultNotationFormat = "{0:F}";

        /// <summary>
        /// Used when no count is given.
        /// </summary>
        private const int DefaultDecimalPlaces = 1;

        /// <summary>
        /// Number of decimal places used when formatting; a negative value selects the default notation.
        /// </summary>
        private readonly int _decimalPlaces;

        /// <summary>
        /// Initializes a new instance of the <see cref="RealValueFormatter"/> class.
        /// </summary>
        /// <param name="decimalPlaces">Decimal places.</param>
        public RealValueFormatter(int decimalPlaces = DefaultDecimalPlaces)
            : base()
        {
            _decimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// A negative _decimalPlaces selects "{0:F}", which uses the current culture's default
        /// number of decimals; otherwise, e.g. 3 gives "{0:F3}" and 1.23456 formats as "1.235".
        /// </summary>
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            return string.Format(
                _decimalPlaces < 0 ? DefaultNotationFormat : $"{{0:F{_decimalPlaces}}}",
                value);
        }

        /// <summary>
        /// A clone gets this instance's _decimalPlaces.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new RealValueFormatter(_decimalPlaces);
        }
    }
}
