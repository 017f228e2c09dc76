using System.Windows;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a value formatter for formatting axis with units and prefixes. eg "V", "A", "kHz", "MHz".
    /// </summary>
    internal sealed class AxisSIValueFormatter : ValueFormatter, IXAxisOffsetProvider<double>
    {
        /// <summary>
        /// Three decimal places are used when no count is given.
        /// </summary>
        private const int DefaultDecimalPlaces = 3;
        /// <summary>
        /// The minimum label width is in device-independent units and is applied only when
        /// enforcement is turned on.
        /// </summary>
        private const double MinimumTextBlockWidth = 41.0;
        private readonly int _decimalPlaces;
        private readonly bool _enforceMinimumWidth;

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisSIValueFormatter"/> class with a default decimal place instance.
        /// </summary>
        public AxisSIValueFormatter()
            : this(DefaultDecimalPlaces)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisSIValueFormatter"/> class.
        /// </summary>
        /// <param name="decimalPlaces">The optional number of decimal places to format the value (default is 3).</param>
        public AxisSIValueFormatter(int decimalPlaces)
            : this(decimalPlaces, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisSIValueFormatter"/> class.
        /// </summary>
        /// <param name="decimalPlaces">The optional number of decimal places to format the value (default is 3).</param>
        /// <param name="enforceMinimumWidth">if set to <c>true</c> then the ValuePresenter will enforce a minimum width (default is false).</param>
        public AxisSIValueFormatter(int decimalPlaces, bool enforceMinimumWidth)
        {
            _decimalPlaces = decimalPlaces;
            _enforceMinimumWidth = enforceMinimumWidth;
        }

        /// <inheritdoc />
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
        public double ConvertAbsoluteToRelative(double value)
        {
            // A relative value is the absolute value plus Offset. With an Offset of 5 and an
            // absolute value of 10, the relative value is 15.
            return value + Offset;
        }

        /// <inheritdoc />
        public double ConvertRelativeToAbsolute(double value)
        {
            return value - Offset;
        }

        /// <inheritdoc />
        protected override UIElement VisualizeCore<TData>(TData value, ValuePresenterArgs args, UIElement existingVisual)
        {
            var visual = base.VisualizeCore(value, args, existingVisual);
            // The minimum width is applied only when enforcement is on and the base visual is a
            // TextBlock. Any other visual is returned as it is.
            if (!_enforceMinimumWidth || visual is not System.Windows.Controls.TextBlock textBlock)
            {
                return visual;
            }

            textBlock.MinWidth = MinimumTextBlockWidth;
            return textBlock;
        }

        /// <inheritdoc />
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            // Formatting adds an SI prefix and symbol with the configured number of decimal
            // places.
            return SIFormatUtility.FormatToSINotationWithSISymbol(_decimalPlaces, value);
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
        {
            // A clone gets this instance's decimal places and minimum width.
            return new AxisSIValueFormatter(_decimalPlaces, _enforceMinimumWidth);
        }
    }
}
