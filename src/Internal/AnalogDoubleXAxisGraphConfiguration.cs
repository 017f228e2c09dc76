/*
 * Extends the double x-axis configuration so that range updates go through an analog x-axis
 * behaviour. Before the base updates the min or max attribute, the incoming range is replaced by
 * the relative range that behaviour computes from the formatter. Both bounds therefore go through
 * the same conversion.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a class which displays the X-axis as double.
    /// </summary>
    internal sealed class AnalogDoubleXAxisGraphConfiguration : DoubleXAxisGraphConfiguration
    {
        private readonly AnalogXAxisBehavior<double> _xAxisBehavior;

        public AnalogDoubleXAxisGraphConfiguration(Units unit, int noOfDigits)
            : base(unit, noOfDigits)
        {
            _xAxisBehavior = new AnalogXAxisBehavior<double>();
        }

        public override void UpdateXAxisRange(ValueFormatter valueFormatter)
        {
            // Passes this configuration to the behaviour, which carries out the range update on
            // it.
            _xAxisBehavior.UpdateXAxisRange(valueFormatter, this);
        }

        protected override void UpdateXAxisMaxAttributeRangeAndValue(ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            var relativeRange = _xAxisBehavior.GetRelativeRange(valueFormatter, xAxisRange);
            base.UpdateXAxisMaxAttributeRangeAndValue(valueFormatter, relativeRange);
        }

        protected override void UpdateXAxisMinAttributeRangeAndValue(ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            var relativeRange = _xAxisBehavior.GetRelativeRange(valueFormatter, xAxisRange);
            base.UpdateXAxisMinAttributeRangeAndValue(valueFormatter, relativeRange);
        }
    }
}
