/*
 * Moves the endpoints of an x-axis range between absolute and relative values through the
 * formatter's offset when the formatter implements IXAxisOffsetProvider, and leaves them unchanged
 * otherwise. GetRelativeRange converts from absolute to relative, and UpdateXAxisRange converts
 * back and stores the result on the configuration.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Range = NationalInstruments.Controls.Range;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class AnalogXAxisBehavior<XAxisType>
    {
        public Range<XAxisType> GetRelativeRange(ValueFormatter valueFormatter, Range<XAxisType> xAxisRange)
        {
            var xAxisRangeMinimum = xAxisRange.Minimum;
            var xAxisRangeMaximum = xAxisRange.Maximum;

            // With AxisIntegerValueFormatter at Offset 100, an absolute range of 0 to 10 becomes
            // 100 to 110.
            if (valueFormatter is IXAxisOffsetProvider<XAxisType> xAxisOffsetProvider)
            {
                xAxisRangeMinimum = xAxisOffsetProvider.ConvertAbsoluteToRelative(xAxisRangeMinimum);
                xAxisRangeMaximum = xAxisOffsetProvider.ConvertAbsoluteToRelative(xAxisRangeMaximum);
            }

            return new Range<XAxisType>(xAxisRangeMinimum, xAxisRangeMaximum);
        }

        public void UpdateXAxisRange(ValueFormatter valueFormatter, BaseXAxisGraphConfiguration<XAxisType> xAxisGraphConfiguration)
        {
            var xAxisGraphConfigurationMinimum = xAxisGraphConfiguration.Min;
            var xAxisGraphConfigurationMaximum = xAxisGraphConfiguration.Max;

            if (valueFormatter is IXAxisOffsetProvider<XAxisType> xAxisOffsetProvider)
            {
                xAxisGraphConfigurationMinimum = xAxisOffsetProvider.ConvertRelativeToAbsolute(xAxisGraphConfigurationMinimum);
                xAxisGraphConfigurationMaximum = xAxisOffsetProvider.ConvertRelativeToAbsolute(xAxisGraphConfigurationMaximum);
            }

            // XAxisRange is set to whatever TryCreate writes to its out parameter, whether or not
            // it reports success.
            Range.TryCreate(xAxisGraphConfigurationMinimum, xAxisGraphConfigurationMaximum, out var xAxisRelativeRange);
            xAxisGraphConfiguration.XAxisRange = xAxisRelativeRange;
        }
    }
}
