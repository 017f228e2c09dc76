using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Immutable structure containing information about an axis (Y) in any chart.
    /// </summary>
    public class YAxisInformation : BaseAxisInformation, IYAxisInformation
    {
        /// <summary>
        /// The strategy is queried on each ValuePresenter read, so the Y-axis presenter can change
        /// over the life of this object.
        /// </summary>
        private readonly IValuePresenterStrategy _valuePresenterStrategy;

        /// <summary>
        /// Creates a new instance of <see cref="YAxisInformation"/>
        /// </summary>
        /// <param name="label">Describes the Y values (such as "Amplitude").
        /// Cannot be <see langword="null"/>.</param>
        /// <param name="type">The axis type</param>
        /// <param name="unit">Describes the Y units (such as "dBm"). Cannot be <see langword="null"/>.</param>
        /// <param name="valuePresenter">The formatter used to present the Y values to the user.</param>
        /// <param name="defaultMinimumValue">The default minimum value.</param>
        /// <param name="defaultMaximumValue">The default maximum value.</param>
        /// <param name="isAutoScaleSupported">Indicates whether Y-axis auto scale is supported.</param>
        /// <param name="defaultAutoScaleValue">Indicates what the default auto scale value should be.</param>
        public YAxisInformation(string label, AxisType type, Units unit, ValuePresenter valuePresenter,
            double defaultMinimumValue, double defaultMaximumValue, bool isAutoScaleSupported,
            bool defaultAutoScaleValue)
            : this(new DefaultLabelStrategy(label), type, unit, new DefaultValuePresenterStrategy(valuePresenter),
                defaultMinimumValue, defaultMaximumValue, isAutoScaleSupported, defaultAutoScaleValue)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="YAxisInformation"/>
        /// </summary>
        /// <param name="labelStrategy">The dynamic label strategy.</param>
        /// <param name="type">The axis type</param>
        /// <param name="unit">Describes the Y units (such as "dBm"). Cannot be <see langword="null"/>.</param>
        /// <param name="valuePresenterStrategy">The dynamic presenter formatter strategy.</param>
        /// <param name="defaultMinimumValue">The default minimum value.</param>
        /// <param name="defaultMaximumValue">The default maximum value.</param>
        /// <param name="isAutoScaleSupported">Indicates whether Y-axis auto scale is supported</param>
        /// <param name="defaultAutoScaleValue">Indicates what the default auto scale value should be.</param>
        public YAxisInformation(ILabelStrategy labelStrategy, AxisType type, Units unit, IValuePresenterStrategy valuePresenterStrategy,
            double defaultMinimumValue, double defaultMaximumValue, bool isAutoScaleSupported,
            bool defaultAutoScaleValue)
            : base(labelStrategy, type, unit)
        {
            // The strategy is stored without a null check; a null strategy only fails when
            // ValuePresenter is first read.
            _valuePresenterStrategy = valuePresenterStrategy;
            // The default range is stored as given, with no check that the minimum is below the
            // maximum.
            DefaultMinimumValue = defaultMinimumValue;
            DefaultMaximumValue = defaultMaximumValue;
            // DefaultAutoScaleValue is stored even when auto scale is not supported; the two flags
            // are independent here.
            IsAutoScaleSupported = isAutoScaleSupported;
            DefaultAutoScaleValue = defaultAutoScaleValue;
        }

        /// <inheritdoc />
        public ValuePresenter ValuePresenter => _valuePresenterStrategy.GetValuePresenter();

        /// <inheritdoc />
        public double DefaultMaximumValue { get; }

        /// <inheritdoc />
        public double DefaultMinimumValue { get; }

        /// <inheritdoc />
        public bool IsAutoScaleSupported { get; }

        /// <inheritdoc />
        public bool DefaultAutoScaleValue { get; }
    }
}
