using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base class for spectrum trace view models. The spectra are drawn against frequency, shown
    /// either as absolute values or relative to the trace's center frequency.
    /// </summary>
    internal abstract class BaseSpectrumTraceViewModel : BaseTraceViewModel<Spectrum<float>, IBaseSpectrumTrace, double>, IBaseSpectrumTraceViewModel
    {
        /// <summary>
        /// Number of major divisions of the frequency axis.
        /// </summary>
        protected const int NumberOfXAxisMajorDivisions = 11;

        private const int XAxisDecimalPlaces = 3;
        private double _span;
        private ValueFormatter _xAxisValueFormatter;
        private RangeLabeledDivisions _xAxisMajorDivisions;
        private bool _xAxisIsRelative;
        private double _xAxisCenterFrequency;
        private double _xAxisSpan;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="trace">The spectrum trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        protected BaseSpectrumTraceViewModel(IBaseSpectrumTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            XAxisMinorDivisions = new RangeDivisions
            {
                TickVisibility = Visibility.Visible,
                TickSize = new Size(1, 3)
            };
            UpdateXAxisValueFormatter(true);
            CreateGraphAxisViewModelAttributes();
        }

        /// <inheritdoc/>
        public double Span
        {
            get => _span;
            private set
            {
                if (_span != value)
                {
                    _span = value;
                    NotifyPropertyChanged(nameof(Span));
                }
            }
        }

        /// <summary>
        /// Gets the formatter of the frequency labels: SI values, or values relative to the center
        /// frequency when the axis shows relative frequencies.
        /// </summary>
        public ValueFormatter XAxisValueFormatter
        {
            get => _xAxisValueFormatter;
            private set
            {
                _xAxisValueFormatter = value;
                NotifyPropertyChanged(nameof(XAxisValueFormatter));
            }
        }

        /// <inheritdoc/>
        public RangeLabeledDivisions XAxisMajorDivisions
        {
            get => _xAxisMajorDivisions;
            private set
            {
                _xAxisMajorDivisions = value;
                NotifyPropertyChanged(nameof(XAxisMajorDivisions));
            }
        }

        /// <inheritdoc/>
        public RangeDivisions XAxisMinorDivisions { get; }

        /// <summary>
        /// Gets whether the X-axis configuration asks for frequencies relative to the center
        /// frequency.
        /// </summary>
        private bool IsRelativeFrequencyAxis =>
            Trace.GraphConfiguration?.XAxisGraphConfiguration is ISpectrumXAxisGraphBehavior spectrumXAxisGraphBehavior
            && spectrumXAxisGraphBehavior.XAxisTypeAttribute.CurrentValue == FrequencyAxisTypeEnum.Relative;

        /// <inheritdoc/>
        public override UserControl CreateTraceView()
        {
            return new SpectrumTraceView(this);
        }

        /// <summary>
        /// Spectrum traces show their current spectra whatever indices are selected.
        /// </summary>
        /// <param name="selectedIndices">Selected trace indices.</param>
        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            UpdateData();
        }

        /// <inheritdoc/>
        public override void OnXAxisMinMaxAttributeChange()
        {
            if (XAxisGraphConfiguration != null)
            {
                // The formatter lets a relative configuration turn its limits back into the
                // absolute frequencies the graph plots.
                XAxisGraphConfiguration.UpdateXAxisRange(XAxisValueFormatter);
                UpdateXAxisRange();
            }
        }

        /// <inheritdoc/>
        public override void OnXAxisTypeChange()
        {
            UpdateXAxisValueFormatter(true);
            if (XAxisGraphConfiguration != null)
            {
                // The shown range stays; its limits are written again in the new axis type, for
                // example as offsets from the center frequency.
                var xAxisRange = XAxisRange;
                var action = new UpdateAction(
                    () => XAxisGraphConfiguration.UpdateXAxisMinMaxAttributes(XAxisValueFormatter, xAxisRange),
                    UpdateBehavior.ResetReference);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <summary>
        /// Shows the spectra and the frequency span they cover.
        /// </summary>
        /// <param name="spectra">The spectra, one for each plot in plot order.</param>
        /// <param name="span">The frequency span in Hz, used to scale relative frequency labels.</param>
        protected void UpdateData(Spectrum<float>[] spectra, double span)
        {
            Span = span;
            // A manual relative range follows a new center frequency.
            if (UpdateXAxisValueFormatter(false) && !XAxisAutoScaleEnabled)
            {
                OnXAxisMinMaxAttributeChange();
            }

            base.UpdateData(spectra);
        }

        /// <inheritdoc/>
        protected override void OnYAxisRangeChange(Range<double> value)
        {
            // An unchanged range queues nothing, so a redraw that reports the same range does not
            // update the hardware again.
            if (Trace.GraphConfiguration != null && Trace.GraphConfiguration.YAxisRange != value)
            {
                var action = new UpdateAction(() =>
                {
                    Trace.GraphConfiguration.YAxisRange = value;
                    UpdateYAxisRange();
                },
                UpdateBehavior.ResetReference);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <inheritdoc/>
        protected override void OnXAxisRangeChange(Range<double> value)
        {
            if (XAxisGraphConfiguration != null && XAxisGraphConfiguration.XAxisRange != value)
            {
                var action = new UpdateAction(() =>
                {
                    XAxisGraphConfiguration.XAxisRange = value;
                    // The limits are written through the formatter, so a relative axis stores
                    // them relative to the center frequency.
                    XAxisGraphConfiguration.UpdateXAxisMinMaxAttributes(XAxisValueFormatter, value);
                },
                UpdateBehavior.ResetReference);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <summary>
        /// Adds the axis settings of the trace's graph configuration to the graph configuration
        /// popup: reference-locked power settings for power graphs, minimum and maximum otherwise.
        /// </summary>
        protected virtual void CreateGraphAxisViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                if (Trace.GraphConfiguration is ISpectrumPowerGraphConfiguration powerGraphConfiguration)
                {
                    YAxisAutoScale = RangeAdjuster.None;
                    GraphConfigurationViewModel.AddYAxisButtonAttribute(powerGraphConfiguration.AutoScaleAttribute, () =>
                    {
                        // The button fits the Y axis to the data once, then turns itself off.
                        if (powerGraphConfiguration.AutoScaleAttribute.CurrentValue)
                        {
                            YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                            var action = new UpdateAction(() =>
                            {
                                UpdateData();
                                powerGraphConfiguration.AutoScaleAttribute.CurrentValue = false;
                                YAxisAutoScale = RangeAdjuster.None;
                            },
                            UpdateBehavior.AlwaysUpdate);
                            InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
                        }
                    },
                    Strings.AutoScale);

                    GraphConfigurationViewModel.AddYAxisAttribute(powerGraphConfiguration.YAxisRangeAttribute, UpdateYAxisRange, Strings.YAxisRange);
                    GraphConfigurationViewModel.AddYAxisAttribute(powerGraphConfiguration.YAxisMaximumValueLock, null, Strings.YAxisMaxLockToReference);
                    GraphConfigurationViewModel.AddYAxisAttribute(powerGraphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.CreateXAxisViewModelAttributes(powerGraphConfiguration.XAxisGraphConfiguration);
                }
                else if (Trace.GraphConfiguration is DefaultGraphConfiguration graphConfiguration)
                {
                    YAxisAutoScale = RangeAdjuster.None;
                    if (graphConfiguration.IsAutoScaleSupported)
                    {
                        YAxisAutoScale = graphConfiguration.AutoScaleAttribute.CurrentValue ? RangeAdjuster.FitVisibleLoosely : RangeAdjuster.None;
                        GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.AutoScaleAttribute, UpdateAutoScale, Strings.AutoScale);
                    }

                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMinimumAttribute, UpdateYAxisRange, Strings.YAxisMinimumValue);
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.CreateXAxisViewModelAttributes(graphConfiguration.XAxisGraphConfiguration);
                }
            }
        }

        /// <summary>
        /// Builds the frequency label formatter and the X-axis label for the axis type, the
        /// center frequency and the span; without a change it keeps the current ones unless forced.
        /// </summary>
        /// <param name="force">Whether to rebuild even when nothing changed.</param>
        /// <returns>True when the formatter was rebuilt.</returns>
        private bool UpdateXAxisValueFormatter(bool force)
        {
            var isRelative = IsRelativeFrequencyAxis;
            var centerFrequency = Trace.CenterFrequency;
            if (!force && isRelative == _xAxisIsRelative && (!isRelative || (centerFrequency == _xAxisCenterFrequency && Span == _xAxisSpan)))
            {
                return false;
            }

            _xAxisIsRelative = isRelative;
            _xAxisCenterFrequency = centerFrequency;
            _xAxisSpan = Span;
            if (isRelative)
            {
                // The relative formatter scales all labels by one SI prefix, which goes into the
                // axis label, for example "MHz".
                var relativeFrequencyValueFormatter = new RelativeFrequencyValueFormatter(centerFrequency, Span, NumberOfXAxisMajorDivisions);
                XAxisValueFormatter = relativeFrequencyValueFormatter;
                XAxisLabel = relativeFrequencyValueFormatter.BaseSIUnitSymbol + Strings.HertzAxisLabel;
            }
            else
            {
                XAxisValueFormatter = new AxisSIValueFormatter(XAxisDecimalPlaces);
                XAxisLabel = Strings.HertzAxisLabel;
            }

            XAxisMajorDivisions = new RangeLabeledDivisions
            {
                Mode = RangeDivisionsMode.CreateCountMode(NumberOfXAxisMajorDivisions),
                LabelPresenter = XAxisValueFormatter,
                TickVisibility = Visibility.Visible,
                TickSize = new Size(1, 5)
            };
            return true;
        }
    }
}
