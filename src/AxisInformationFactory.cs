/*
 * Static factory that builds X and Y axis description objects from a label or label strategy, an
 * axis type, a unit, and a formatter or presenter. There are four Y overloads. Two take a plain
 * string label with a ValuePresenter, and two take an ILabelStrategy with an
 * IValuePresenterStrategy. The shorter overload of each pair fixes the autoscale settings, while
 * the longer one takes them from the caller. All four end in the YAxisInformation constructor with
 * the same argument order.
 */
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Factory for creating axis information
    /// </summary>
    public static class AxisInformationFactory
        {
            /// <summary>
            /// Constructs an <see cref="IXAxisInformation"/>.
            /// </summary>
            public static IXAxisInformation CreateXAxisInformation(string label, AxisType type, Units unit, ValueFormatter valueFormatter)
            {
                // Arguments are passed straight through. The caller supplies the formatter, so a
                // shared formatter instance can be reused across axes.
                return new XAxisInformation(label, type, unit, valueFormatter);
            }

            /// <summary>
            /// Constructs an <see cref="IYAxisInformation"/>.
            /// </summary>
            public static IYAxisInformation CreateYAxisInformation(
                string label,
                AxisType type,
                Units unit,
                ValuePresenter valuePresenter,
                double defaultMinimumValue,
                double defaultMaximumValue)
            {
                // Fixed defaults for this shorter overload: autoscale is supported but starts
                // turned off.
                bool isAutoScaleSupported = true;
                bool defaultAutoScaleValue = false;
                return new YAxisInformation(label, type, unit, valuePresenter, defaultMinimumValue, defaultMaximumValue, isAutoScaleSupported, defaultAutoScaleValue);
            }

            /// <summary>
            /// Constructs an <see cref="IYAxisInformation"/>.
            /// </summary>
            public static IYAxisInformation CreateYAxisInformation(ILabelStrategy labelStrategy,
                AxisType type,
                Units unit,
                IValuePresenterStrategy valuePresenterStrategy,
                double defaultMinimumValue,
                double defaultMaximumValue)
            {
                // Uses the same autoscale defaults as the string-label overload, so change both
                // together to keep them consistent.
                bool isAutoScaleSupported = true;
                bool defaultAutoScaleValue = false;
                return new YAxisInformation(labelStrategy, type, unit, valuePresenterStrategy, defaultMinimumValue, defaultMaximumValue, isAutoScaleSupported, defaultAutoScaleValue);
            }

            /// <summary>
            /// Constructs an <see cref="IYAxisInformation"/>.
            /// </summary>
            public static IYAxisInformation CreateYAxisInformation(string label,
                AxisType type,
                Units unit,
                ValuePresenter valuePresenter,
                double defaultMinimumValue,
                double defaultMaximumValue,
                bool isAutoScaleSupported,
                bool defaultAutoScaleValue)
            {
                // Full overload that lets the caller decide whether autoscale is supported and
                // whether it starts on.
                return new YAxisInformation(label, type, unit, valuePresenter, defaultMinimumValue, defaultMaximumValue, isAutoScaleSupported, defaultAutoScaleValue);
            }

            /// <summary>
            /// Constructs an <see cref="IYAxisInformation"/>.
            /// </summary>
            public static IYAxisInformation CreateYAxisInformation(ILabelStrategy labelStrategy,
                AxisType type,
                Units unit,
                IValuePresenterStrategy valuePresenterStrategy,
                double defaultMinimumValue,
                double defaultMaximumValue,
                bool isAutoScaleSupported,
                bool defaultAutoScaleValue)
            {
                // Strategy-based version of the full overload. Every argument goes straight to
                // YAxisInformation.
                return new YAxisInformation(labelStrategy, type, unit, valuePresenterStrategy, defaultMinimumValue, defaultMaximumValue, isAutoScaleSupported, defaultAutoScaleValue);
            }
        }
}
