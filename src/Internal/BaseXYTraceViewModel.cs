/*
 * Shared view-model logic for XY trace graphs. It supplies default axes, a linear scale, a value
 * formatter and cached X-axis major divisions, and creates an XYTraceView bound to itself. Axis
 * range edits from the view are not stored directly: OnYAxisRangeChange and OnXAxisRangeChange
 * wrap the store in a deferred UpdateAction and hand it to the instrument.
 * CreateDefaultGraphConfigurationViewModelAttributes registers the autoscale and Y min/max
 * attributes with callbacks, so later attribute changes flow back into YAxisAutoScale and the Y
 * range. X min/max attribute changes go the other way: the X-axis configuration is recomputed
 * first, then the view's X range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    // Base class used for all RFSigAn XY trace view models (Time, Spectrum, CCDF, etc...).
    internal abstract class BaseXYTraceViewModel<TTraceDataType, XAxisType> : BaseTraceViewModel<TTraceDataType[], ITrace, XAxisType>, IBaseXYTraceViewModel
    {
        #region Fields
        private RangeAdjuster _xAxisAutoScale;
        private RangeLabeledDivisions _xAxisMajorDivisions;
        protected const int DefaultYAxisDivisionsForCountMode = 11;
        #endregion Fields

        #region Constructors
        public BaseXYTraceViewModel(ITrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
        }
        #endregion Constructors

        /// <summary>
        /// Only derived classes can set this, and every set raises a change notification so bound
        /// graph controls pick up the new adjuster.
        /// </summary>
        public RangeAdjuster XAxisAutoScale
        {
            get
            {
                return _xAxisAutoScale;
            }
            protected set
            {
                _xAxisAutoScale = value;
                NotifyPropertyChanged(nameof(XAxisAutoScale));
            }
        }

        #region Properties

        /// <summary>
        /// Derived classes override this to change how Y-axis major divisions are chosen.
        /// </summary>
        public virtual RangeDivisionsMode YAxisMajorDivisionsMode { get; } = RangeDivisionsMode.Auto;

        // See comment in ITraceViewModel.
        public virtual AxisCollection Axes
        {
            get
            {
                // A new collection with new axes is built on each read, so callers do not share
                // axis instances.
                AxisCollection axisCollection = new AxisCollection();

                axisCollection.Add(AxisFactory.CreateXYTraceDoubleXAxis());
                axisCollection.Add(AxisFactory.CreateXYTraceDoubleYAxis());
                return axisCollection;
            }
        }

        public virtual RangeScaleKind ScaleKind
        {
            get
            {
                return RangeScaleKind.Linear;
            }
        }

        public virtual ValueFormatter XAxisValueFormatter
        {
            get
            {
                return new RealValueFormatter(1) { };
            }
        }

        public virtual RangeLabeledDivisions XAxisMajorDivisions
        {
            get
            {
                // Built on the first read and cached afterwards, so the formatter in effect at
                // that moment is the one kept; an override of XAxisValueFormatter that changes
                // later is not reflected here.
                return _xAxisMajorDivisions ??= new RangeLabeledDivisions()
                {
                    LabelPresenter = XAxisValueFormatter,
                    TickVisibility = Visibility.Visible,
                    TickSize = new Size(1, 5)
                };
            }
        }
        #endregion Properties

        #region Methods
        // See comment in ITraceViewModel.
        public override System.Windows.Controls.UserControl CreateTraceView()
        {
            return new XYTraceView(this);
        }

        // See comment in BaseTraceViewModel.
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            UpdateData();
        }

        public override void OnXAxisMinMaxAttributeChange()
        {
            // Runs when the X min/max attributes change, recomputing the configuration range
            // before copying it to the view.
            UpdateXAxisGraphConfigurationAndTraceViewModelXAxisRange();
        }

        protected void UpdateData(IEnumerable<GenericWaveform<TTraceDataType>> traceData)
        {
            // Only the sample arrays are passed on, one per waveform, matching the
            // TTraceDataType[] data type of the base class.
            base.UpdateData(traceData.Select(x => x.Samples));
        }

        protected override void OnYAxisRangeChange(Range<double> value)
        {
            // The equality check means an unchanged range queues no action, including a range that
            // was just written from the configuration.
            if (Trace.GraphConfiguration != null && Trace.GraphConfiguration.YAxisRange != value)
            {
                // The store runs on the instrument's update path rather than during this call;
                // UpdateYAxisRange then brings the view back in line with the stored range.
                var action = new UpdateAction( () =>
                    {
                        Trace.GraphConfiguration.YAxisRange = value;
                        UpdateYAxisRange();
                    },
                    UpdateBehavior.Deferred);

                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        protected override void OnXAxisRangeChange(Range<XAxisType> value)
        {
            if (XAxisGraphConfiguration != null && XAxisGraphConfiguration.XAxisRange != value)
            {
                var action = new UpdateAction(() =>
                {
                    XAxisGraphConfiguration.XAxisRange = value;
                    // After storing the range, the min/max attributes are rewritten from it using
                    // the same formatter as the axis labels.
                    XAxisGraphConfiguration.UpdateXAxisMinMaxAttributes(XAxisValueFormatter, value);
                },
                UpdateBehavior.Deferred);

                InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        /// <summary>
        /// Does nothing unless the trace's graph configuration is a DefaultGraphConfiguration; all
        /// attributes are added inside one BeginAddAttributes scope that ends when the using block
        /// exits.
        /// </summary>
        protected void CreateDefaultGraphConfigurationViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                if (Trace.GraphConfiguration is DefaultGraphConfiguration graphConfiguration)
                {
                    // The initial autoscale mode mirrors the attribute's current value before any
                    // callback is registered.
                    YAxisAutoScale = graphConfiguration.AutoScaleAttribute.CurrentValue
                        ? RangeAdjuster.FitVisibleLoosely
                        : RangeAdjuster.None;

                    GraphConfigurationViewModel.AddYAxisAttribute(
                        graphConfiguration.AutoScaleAttribute,
                        () =>
                        {
                            if (graphConfiguration.AutoScaleAttribute.CurrentValue)
                            {
                                YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                                // Turning autoscale on re-runs UpdateData so the fit is applied to
                                // the current data; turning it off leaves the range as it is.
                                UpdateData();
                            }
                            else
                            {
                                YAxisAutoScale = RangeAdjuster.None;
                            }
                        },
                        Strings.AutoScale);

                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMinimumAttribute, UpdateYAxisRange, Strings.YAxisMinimumValue);
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.CreateXAxisViewModelAttributes(graphConfiguration.XAxisGraphConfiguration);
                    // Applies the stored Y minimum and maximum once now, so the view starts from
                    // them without waiting for an attribute callback.
                    UpdateYAxisRange();
                }
            }
        }

        private void UpdateXAxisGraphConfigurationAndTraceViewModelXAxisRange()
        {
            // Without an X-axis configuration, neither the configuration nor the view range is
            // touched.
            if (XAxisGraphConfiguration != null)
            {
                XAxisGraphConfiguration.UpdateXAxisRange(XAxisValueFormatter);
                UpdateXAxisRange();
            }
        }
        #endregion Methods
    }
}
