/*
 * Uses the same arrangement as the double x-axis configuration, but for long x values. Range
 * updates are delegated to an analog x-axis behaviour for long. The base min and max attribute
 * updates receive the relative range that behaviour computes, not the raw range.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents analog X-axis graph configuration with long values.
    /// </summary>
    internal sealed class AnalogIntegerXAxisGraphConfiguration : IntegerXAxisGraphConfiguration
    {
        private readonly AnalogXAxisBehavior<long> _xAxisBehavior;

        public AnalogIntegerXAxisGraphConfiguration(Units unit)
            : base(unit)
        {
            _xAxisBehavior = new AnalogXAxisBehavior<long>();
        }

        public override void UpdateXAxisRange(ValueFormatter valueFormatter)
        {
            // The behaviour receives this configuration and carries out the range update on it.
            _xAxisBehavior.UpdateXAxisRange(valueFormatter, this);
        }

        protected override void UpdateXAxisMaxAttributeRangeAndValue(ValueFormatter valueFormatter, Range<long> xAxisRange)
        {
            var roundedRelativeRange = _xAxisBehavior.GetRelativeRange(valueFormatter, xAxisRange);
            base.UpdateXAxisMaxAttributeRangeAndValue(valueFormatter, roundedRelativeRange);
        }

        protected override void UpdateXAxisMinAttributeRangeAndValue(ValueFormatter valueFormatter, Range<long> xAxisRange)
        {
            var roundedRelativeRange = _xAxisBehavior.GetRelativeRange(valueFormatter, xAxisRange);
            base.UpdateXAxisMinAttributeRangeAndValue(valueFormatter, roundedRelativeRange);
        }
    }
}
