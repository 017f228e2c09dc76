// Stand-in for the host graph's axis of 64-bit integer values.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph axis of 64-bit integer values.
    /// </summary>
    public class AxisInt64 : FrameworkElement, ICartesianAxis
    {
        /// <summary>
        /// Identifies the <see cref="Range"/> property.
        /// </summary>
        public static readonly DependencyProperty RangeProperty =
            DependencyProperty.Register(nameof(Range), typeof(Range<long>), typeof(AxisInt64));

        /// <summary>
        /// Gets or sets the range of values the axis shows.
        /// </summary>
        public Range<long> Range
        {
            get => (Range<long>)this.GetValue(RangeProperty);
            set => this.SetValue(RangeProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="Label"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(object), typeof(AxisInt64));

        /// <summary>
        /// Gets or sets the label of the axis.
        /// </summary>
        public object Label
        {
            get => this.GetValue(LabelProperty);
            set => this.SetValue(LabelProperty, value);
        }
    }
}
