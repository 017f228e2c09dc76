/*
 * View model for a graphed analog waveform trace. The constructor installs an SI time formatter
 * and pushes the Y range. It then takes the caller's axes or builds a default X/Y pair, and
 * registers graph-configuration attributes: a dB set for power waveform traces, otherwise a
 * generic set. Incoming waveforms pass through UpdateTraceData, which rewrites each waveform's
 * timing before the base class takes the data. Y range edits from the graph go to the instrument
 * as software-only update actions that write the configuration and refresh the displayed range
 * together.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.RFControls;
using NationalInstruments.PlatformFramework;
using NationalInstruments.Restricted;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BaseAnalogWaveformTraceViewModel : BaseTraceViewModel<AnalogWaveform<float>, IBaseAnalogWaveformTrace>, IBaseAnalogWaveformTraceViewModel, ITraceViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver
    {
        /// <summary>
        /// Axes the graph binds to; assigned once in the constructor and never replaced afterwards.
        /// </summary>
        private AxisCollection axes;
        private ValuePresenter xAxisTimeValueFormatter;

        protected BaseAnalogWaveformTraceViewModel(IBaseAnalogWaveformTrace trace, string label, IInstrumentViewModel instrumentViewModel, AxisCollection graphAxes = null)
            : base(trace, label, instrumentViewModel)
        {
            XAxisTimeValueFormatter = new AxisSIValueFormatter();
            UpdateYAxisRange();
            // A supplied collection is used by reference; only a null argument makes this view
            // model build its own default axes.
            axes = graphAxes == null ? CreateGraphAxes() : graphAxes;
            // The test is by runtime type, so any subclass of BaseAnalogPowerWaveformTrace also
            // gets the dB attribute set.
            if (Trace is BaseAnalogPowerWaveformTrace)
            {
                CreateGraphDbAxisViewModelAttributes();
            }
            else
            {
                CreateGraphAxisViewModelAttributes();
            }
        }

        public abstract AxisDataSource XAxisDataSource { get; }
        public ValuePresenter XAxisTimeValueFormatter
        {
            get { return xAxisTimeValueFormatter; }
            protected set
            {
                // Change notification fires only when the new value differs, so assigning the same
                // formatter again is silent.
                if (xAxisTimeValueFormatter != value)
                {
                    xAxisTimeValueFormatter = value;
                    NotifyPropertyChanged(nameof(XAxisTimeValueFormatter));
                }
            }
        }

        public AxisCollection Axes
        { get { return axes; } }

        /// <summary>
        /// selectedIndices is not used by this override.
        /// </summary>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            UpdateData();
        }

        public override System.Windows.Controls.UserControl CreateTraceView()
        {
            return new AnalogWaveformTraceView(this);
        }

        /// <summary>
        /// Null input is a no-op. Each waveform's timing is cleared to Empty and then rebuilt as
        /// regular-interval timing with a default PrecisionDateTime start, neither step raising a
        /// changed event. Any exception for one waveform is swallowed and the loop moves on to the
        /// next. For example, when the service lookup yields null, the call on it throws.
        /// </summary>
        public virtual void UpdateTraceData(IEnumerable<AnalogWaveform<float>> traceData)
        {
            if (traceData != null)
            {
                foreach (var waveform in traceData)
                {
                    try
                    {
                        var analogService = ((IServiceProvider)waveform).GetService(typeof(IAnalogWaveformService2<float>)) as IAnalogWaveformService2<float>;
                        // Invalidate timing and then set to the desired
                        var interval = new PrecisionTimeSpan(waveform.PrecisionTiming.SampleInterval.TotalSeconds);
                        // Interval and offset are read before timing is cleared, because after the
                        // reset PrecisionTiming no longer holds them.
                        var timeOffset = new PrecisionTimeSpan(waveform.PrecisionTiming.TimeOffset.TotalSeconds);
                        analogService.SetTimingNoChangedEvent(PrecisionWaveformTiming.Empty);
                        analogService.SetTimingNoChangedEvent(PrecisionWaveformTiming.CreateWithRegularInterval(interval, new PrecisionDateTime(), timeOffset));
                    }
                    catch (Exception)
                    {
                        //upgrade conversion do nothing
                    }
                }
            }
        }

        public override void UpdateData(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // Timing is rewritten first so that the base class receives waveforms that already
            // carry the rebuilt timing.
            UpdateTraceData(traceData);
            base.UpdateData(traceData);
        }

        /// <summary>
        /// Unchanged ranges cause no instrument round trip; otherwise the configuration write and
        /// UpdateYAxisRange run inside one SoftwareOnly action.
        /// </summary>
        protected override void OnYAxisRangeChange(Range<double> value)
        {
            if (Trace.GraphConfiguration.YAxisRange != value)
            {
                UpdateAction updateAction = new UpdateAction(() =>
                {
                    Trace.GraphConfiguration.YAxisRange = value;
                    UpdateYAxisRange();
                }, UpdateBehavior.SoftwareOnly);

                InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
            }
        }

        /// <summary>
        /// The auto-scale button acts once per press. It switches YAxisAutoScale to
        /// FitVisibleLoosely, then a software-only action refreshes the data, resets the button to
        /// false and sets auto-scale back to None, leaving the fitted range in place. Range and
        /// maximum edits call UpdateYAxisRange, while the max lock has no callback. Nothing is
        /// registered unless the configuration is an AnalogPowerGraphConfiguration.
        /// </summary>
        private void CreateGraphDbAxisViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                var analogPowerGraphConfiguration = Trace.GraphConfiguration as AnalogPowerGraphConfiguration;
                if (analogPowerGraphConfiguration != null)
                {
                    GraphConfigurationViewModel.AddButtonAttribute(analogPowerGraphConfiguration.AutoScaleAttribute, () =>
                    {
                        if (analogPowerGraphConfiguration.AutoScaleAttribute.CurrentValue)
                        {
                            YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                            UpdateAction updateAction = new UpdateAction(() =>
                            {// so we can use the libraries auto scale for Y min, regardto the direction we get our data.
                                UpdateData();
                                analogPowerGraphConfiguration.AutoScaleAttribute.CurrentValue = false;
                                YAxisAutoScale = RangeAdjuster.None;
                            }, UpdateBehavior.SoftwareOnly);
                            InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
                        }
                    }, Resources.Strings.AutoScale);
                    GraphConfigurationViewModel.AddAttribute(analogPowerGraphConfiguration.YAxisRangeAttribute, UpdateYAxisRange, Resources.Strings.YAxisRange);
                    GraphConfigurationViewModel.AddAttribute(analogPowerGraphConfiguration.YAxisMaximumValueLock, null, Resources.Strings.YAxisMaxLockToReference);
                    GraphConfigurationViewModel.AddAttribute(analogPowerGraphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Resources.Strings.YAxisMaximumValue);
                }
            }
        }

        private void CreateGraphAxisViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                var analogWaveformGraphConfig = Trace.GraphConfiguration as DefaultGraphConfiguration;
                if (analogWaveformGraphConfig != null)
                {
                    // Auto-scale defaults to off so that configurations without auto-scale support
                    // never inherit a previous setting.
                    YAxisAutoScale = RangeAdjuster.None;                  
                    if (analogWaveformGraphConfig.IsAutoScaleSupported)
                    {
                        // Only configurations that support auto-scale apply the attribute's
                        // current value and register it with UpdateAutoScale as handler.
                        YAxisAutoScale = analogWaveformGraphConfig.AutoScaleAttribute.CurrentValue ? RangeAdjuster.FitVisibleLoosely : RangeAdjuster.None;
                        GraphConfigurationViewModel.AddAttribute(analogWaveformGraphConfig.AutoScaleAttribute, UpdateAutoScale, Resources.Strings.AutoScale);
                    }

                    // Maximum and minimum are registered for every DefaultGraphConfiguration,
                    // whether or not it supports auto-scale.
                    GraphConfigurationViewModel.AddAttribute(analogWaveformGraphConfig.YAxisMaximumAttribute, UpdateYAxisRange, Resources.Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.AddAttribute(analogWaveformGraphConfig.YAxisMinimumAttribute, UpdateYAxisRange, Resources.Strings.YAxisMinimumValue);
                }
            }
        }

        /// <summary>
        /// Builds the default axes in a fixed order: one double X axis, then one double Y axis.
        /// </summary>
        private AxisCollection CreateGraphAxes()
        {
            var graphAxes = new AxisCollection();
            graphAxes.Add(AxisFactory.CreateDoubleXAxis());
            graphAxes.Add(AxisFactory.CreateDoubleYAxis());

            return graphAxes;
        }
    }
}
