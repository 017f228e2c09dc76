// Stand-in for the host graph's axis of double values.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cartesian graph axis of double values.
    /// </summary>
    public class AxisDouble : FrameworkElement, ICartesianAxis
    {
        /// <summary>
        /// Identifies the <see cref="Range"/> property.
        /// </summary>
        public static readonly DependencyProperty RangeProperty =
            DependencyProperty.Register(nameof(Range), typeof(Range<double>), typeof(AxisDouble));

        /// <summary>
        /// Gets or sets the range of values the axis shows.
        /// </summary>
        public Range<double> Range
        {
            get => (Range<double>)this.GetValue(RangeProperty);
            set => this.SetValue(RangeProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="Label"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(object), typeof(AxisDouble));

        /// <summary>
        /// Gets or sets the label of the axis.
        /// </summary>
        public object Label
        {
            get => this.GetValue(LabelProperty);
            set => this.SetValue(LabelProperty, value);
        }

        /// <summary>
        /// Gets the labeled major divisions of the axis.
        /// </summary>
        public RangeLabeledDivisions MajorDivisions { get; } = new RangeLabeledDivisions();
    }
}
