/*
 * Shows a trace made of float analog waveforms and keeps its graph axes in step with the trace's
 * graph configuration; the x-axis value type is left to derived classes. The constructor sets the
 * x-axis formatter, the Y range and the axes, then registers Y/X axis attributes chosen by whether
 * the trace is a power trace. Incoming data goes through UpdateData, which first moves the
 * smallest waveform time offset into the formatter and only then hands the data to the base class.
 * Axis range edits are not applied at once: they are wrapped in UpdateAction objects with
 * ResetReference behavior and handed to the instrument's UpdateHardwareWithAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.Semiconductor.Specifications;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base class for analog waveform trace view model.
    /// </summary>
    internal abstract class BaseAnalogWaveformTraceViewModel<XAxisType> : BaseTraceViewModel<AnalogWaveform<float>, IBaseAnalogWaveformTrace, XAxisType>, IBaseAnalogWaveformTraceViewModel
    {
        /// <summary>
        /// Default X Axis division for count mode.
        /// </summary>
        protected const int DefaultXAxisDivisionsForCountMode = 11;
        /// <summary>
        /// Assigned once in the constructor and returned as is by Axes, so a caller-supplied
        /// collection is shared, not copied.
        /// </summary>
        private readonly AxisCollection _axes;
        private ValueFormatter _xAxisTimeValueFormatter;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        protected BaseAnalogWaveformTraceViewModel(IBaseAnalogWaveformTrace trace, string label, IInstrumentViewModel instrumentViewModel, AxisCollection graphAxes = null)
            : base(trace, label, instrumentViewModel)
        {
            // Set through the property so a change notification is raised; UpdateTimeOffset only
            // acts if the current formatter also implements IXAxisOffsetProvider for this x-axis
            // type.
            XAxisTimeValueFormatter = new AxisSIValueFormatter();
            UpdateYAxisRange();
            // A caller-supplied collection is used unchanged; with null, one double X axis and one
            // double Y axis are created.
            _axes = graphAxes ?? CreateGraphAxes();

            // Power traces get range, maximum and lock-to-reference attributes, and other traces
            // get minimum and maximum attributes; each method adds nothing if GraphConfiguration
            // is not the configuration type it expects.
            if (Trace is BaseAnalogPowerWaveformTrace)
            {
                CreateGraphDbAxisViewModelAttributes();
            }
            else
            {
                CreateGraphAxisViewModelAttributes();
            }
        }

        /// <summary>
        /// Gets a collection of axes that are used to configure the UI.
        /// </summary>
        public AxisCollection Axes
        {
            get
            {
                return _axes;
            }
        }

        /// <inheritdoc/>
        public abstract AxisDataSource XAxisDataSource { get; }

        public ValueFormatter XAxisTimeValueFormatter
        {
            get
            {
                return _xAxisTimeValueFormatter;
            }

            protected set
            {
                // Assigning an equal formatter raises no notification.
                if (_xAxisTimeValueFormatter != value)
                {
                    _xAxisTimeValueFormatter = value;
                    NotifyPropertyChanged(nameof(XAxisTimeValueFormatter));
                }
            }
        }

        /// <inheritdoc/>
        public virtual RangeDivisionsMode XAxisMajorDivisionsMode { get; } = NationalInstruments.Controls.RangeDivisionsMode.Auto;

        /// <summary>
        /// Gets x-axis offset provider if value formatter supports it.
        /// </summary>
        private IXAxisOffsetProvider<XAxisType> XAxisOffsetProvider => XAxisTimeValueFormatter as IXAxisOffsetProvider<XAxisType>;

        /// <inheritdoc />
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            // The selected indices are ignored; the refresh goes through the parameterless
            // overload from the base class.
            UpdateData();
        }

        /// <inheritdoc />
        public override System.Windows.Controls.UserControl CreateTraceView()
        {
            return new AnalogWaveformTraceView(this);
        }

        /// <inheritdoc />
        public virtual void UpdateTraceData(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // Derived classes can extend this; here the data is only used for the time offset.
            UpdateTimeOffset(traceData);
        }

        /// <summary>
        /// Updates trace time offset in named waveform value formatter.
        /// </summary>
        /// <param name="traceData">Traces data to extract properties from.</param>
        public virtual void UpdateTimeOffset(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // Nothing happens without data or when the formatter cannot carry an offset.
            if (traceData == null || XAxisOffsetProvider == null)
            {
                return;
            }

            double timeOffset = GetTimeOffset(traceData);

            // The axis is only recalculated when the offset really changes, so repeated
            // acquisitions with the same offset cost nothing.
            if (timeOffset != XAxisOffsetProvider.Offset)
            {
                XAxisOffsetProvider.Offset = timeOffset;

                // With x auto-scale on, the axis follows the data anyway; with a fixed range, the
                // configured range is recomputed through the formatter so it is shown relative to
                // the new offset.
                if (!XAxisAutoScaleEnabled)
                {
                    UpdateXAxisGraphConfigurationAndTraceViewModelXAxisRange();
                }
            }
        }

        /// <inheritdoc />
        public override void UpdateData(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // The offset goes in first, so the formatter already holds this acquisition's offset
            // when the base class handles the same data.
            UpdateTraceData(traceData);
            base.UpdateData(traceData);
        }

        /// <inheritdoc />
        public override void OnXAxisMinMaxAttributeChange()
        {
            UpdateXAxisGraphConfigurationAndTraceViewModelXAxisRange();
        }

        /// <inheritdoc />
        public override void OnXAxisTypeChange()
        {
        }

        /// <inheritdoc />
        protected override void OnYAxisRangeChange(Range<double> value)
        {
            // An unchanged range queues no hardware update.
            if (Trace.GraphConfiguration.YAxisRange != value)
            {
                var action = new UpdateAction(() =>
                {
                    // Runs later, inside the queued update: the configuration gets the new range
                    // and the view range is then read back from it.
                    Trace.GraphConfiguration.YAxisRange = value;
                    UpdateYAxisRange();
                },
                UpdateBehavior.ResetReference);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <inheritdoc />
        protected override void OnXAxisRangeChange(Range<XAxisType> value)
        {
            // Some traces have no x-axis graph configuration; their range changes are dropped.
            if (XAxisGraphConfiguration != null && XAxisGraphConfiguration.XAxisRange != value)
            {
                var action = new UpdateAction(() =>
                {
                    XAxisGraphConfiguration.XAxisRange = value;
                    // The min and max attributes are recomputed from the new range with the
                    // current formatter.
                    XAxisGraphConfiguration.UpdateXAxisMinMaxAttributes(XAxisTimeValueFormatter, value);
                },
                UpdateBehavior.ResetReference);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <summary>
        /// Adds plots until there are as many as needed; plots are never removed.
        /// </summary>
        protected void UpdatePlots(int plotCount)
        {
            // Existing plots are kept, so a smaller or zero count changes nothing.
            if (PlotViewModels.Count >= plotCount)
            {
                return;
            }

            // The first plot takes the trace color and the others the colors that follow it.
            var brushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(plotCount).ToList();
            for (int i = PlotViewModels.Count; i < plotCount; i++)
            {
                // Example with no plots and plotCount 3: plot 0 gets TraceColor, plots 1 and 2 get
                // brushes[0] and brushes[1]; starting from one plot, only plots 1 and 2 are added,
                // with the same brushes.
                PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(i == 0 ? TraceColor : brushes[i - 1], 0));
            }
        }

        /// <summary>
        /// Gets the minimum time offset.
        /// </summary>
        /// <param name="traceData">Traces data to extract properties from.</param>
        /// <returns>The minimum time offset.</returns>
        private static double GetTimeOffset(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // Waveforms whose precision timing throws on access are skipped, and the smallest
            // readable offset in seconds wins, with 0 passed as the default when none could be
            // read; for example, offsets of 2e-6 and -1e-6 give -1e-6.
            var timeOffsets = new List<double>();
            foreach (var trace in traceData)
            {
                try
                {
                    var timeOffset = trace.PrecisionTiming.TimeOffset.TotalSeconds;
                    timeOffsets.Add(timeOffset);
                }
                catch (Exception)
                {
                }
            }

            return timeOffsets.MinOrDefault(0);
        }

        /// <summary>
        /// Creates the graph configuration attributes for power traces.
        /// </summary>
        private void CreateGraphDbAxisViewModelAttributes()
        {
            // The attributes are added inside the scope opened by BeginAddAttributes and disposed
            // at its end.
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                if (Trace.GraphConfiguration is AnalogPowerGraphConfiguration graphConfiguration)
                {
                    // Works as a one-shot button: pressing it turns on loose auto-scaling, and the
                    // queued update refreshes the data, then clears the button and turns
                    // auto-scaling off again.
                    GraphConfigurationViewModel.AddYAxisButtonAttribute(graphConfiguration.AutoScaleAttribute, () =>
                    {
                        if (graphConfiguration.AutoScaleAttribute.CurrentValue)
                        {
                            YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                            var action = new UpdateAction(
                                () =>
                                {
                                    UpdateData();

                                    graphConfiguration.AutoScaleAttribute.CurrentValue = false;
                                    YAxisAutoScale = RangeAdjuster.None;
                                },
                                UpdateBehavior.ResetReference);
                            InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
                        }
                    },
                    Strings.AutoScale);

                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisRangeAttribute, UpdateYAxisRange, Strings.YAxisRange);
                    // The lock has no view callback; its effect on the maximum is handled by the
                    // power graph configuration.
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumValueLock, null, Strings.YAxisMaxLockToReference);
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.CreateXAxisViewModelAttributes(graphConfiguration.XAxisGraphConfiguration);
                }
            }
        }

        /// <summary>
        /// Creates the graph configuration attributes for traces with a default graph configuration.
        /// </summary>
        private void CreateGraphAxisViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                if (Trace.GraphConfiguration is DefaultGraphConfiguration graphConfiguration)
                {
                    // Without auto-scale support, the Y axis always stays unscaled; otherwise the
                    // stored attribute value decides, and UpdateAutoScale follows later changes.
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
        /// Created graph axes, if none is passed.
        /// </summary>
        /// <returns>Returns created axes.</returns>
        private AxisCollection CreateGraphAxes()
        {
            var axes = new AxisCollection();
            axes.Add(AxisFactory.CreateDoubleXAxis());
            axes.Add(AxisFactory.CreateDoubleYAxis());
            return axes;
        }

        /// <summary>
        /// Updates x-axis graph configuration and trace view model x-axis range.
        /// </summary>
        private void UpdateXAxisGraphConfigurationAndTraceViewModelXAxisRange()
        {
            // Without an x-axis configuration, neither the configuration nor the view range is
            // touched.
            if (XAxisGraphConfiguration != null)
            {
                // The configuration range is recomputed first, because UpdateXAxisRange then reads
                // the view range from it.
                XAxisGraphConfiguration.UpdateXAxisRange(XAxisTimeValueFormatter);
                UpdateXAxisRange();
            }
        }
    }
}
