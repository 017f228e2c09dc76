using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using Range = NationalInstruments.Controls.Range<double>;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base class for all spectrum model. Controls the UI of the Spectrum Graph.
    /// </summary>
    /// <typeparam name="TTraceDataType">Data type for trace data value being plotted.</typeparam>
    internal abstract class BaseXYTraceViewModel<TTraceDataType> : BaseTraceViewModel<TTraceDataType[], ITrace>, IBaseXYTraceViewModel
    {
        private RangeAdjuster _xAxisAutoScale;
        private RangeLabeledDivisions _xAxisMajorDivisions;

        public BaseXYTraceViewModel(ITrace trace, string label, IInstrumentViewModel instrumentViewModel)
          : base(trace, label, instrumentViewModel)
        {
        }

        #region Model properties
        /// <summary>
        /// X-Axis auto scale adjuster for this trace.
        /// </summary>
        public RangeAdjuster XAxisAutoScale
        {
            get => _xAxisAutoScale;

            protected set
            {
                _xAxisAutoScale = value;
                NotifyPropertyChanged(nameof(XAxisAutoScale));
            }
        }

        /// <summary>
        /// This method returns the axes configuration to be used by the UI.
        /// </summary>
        public virtual AxisCollection Axes
        {
            get
            {
                var axisCollection = new AxisCollection();

                axisCollection.Add(AxisFactory.CreateXYTraceDoubleXAxis());
                axisCollection.Add(AxisFactory.CreateXYTraceDoubleYAxis());

                return axisCollection;
            }
        }

        /// <summary>
        /// Spectrum scale kind for the X-Axis.
        /// </summary>
        public virtual RangeScaleKind ScaleKind => RangeScaleKind.Linear;

        /// <summary>
        /// Format for X axis values
        /// </summary>
        public virtual ValueFormatter XAxisValueFormatter => new RealValueFormatter(1);

        /// <summary>
        /// Space between major ticks on the X-Axis
        /// </summary>
        public virtual RangeLabeledDivisions XAxisMajorDivisions
        {
            get
            {
                // Built once and cached, so overriding XAxisValueFormatter affects only the first
                // read.
                return _xAxisMajorDivisions ?? (_xAxisMajorDivisions = new RangeLabeledDivisions()
                {
                    LabelPresenter = XAxisValueFormatter,
                    TickVisibility = Visibility.Hidden,
                    TickSize = new Size(1, 5)
                });
            }
        }
        #endregion Model properties

        /// <summary>
        /// Creates a model view control.
        /// </summary>
        /// <returns>The model view user control.</returns>
        public override UserControl CreateTraceView()
        {
            return new XYTraceView(this);
        }

        /// <summary>
        /// Updates the model with the new trace data.
        /// </summary>
        /// <param name="selectedIndices">Selected sweep mode trace indices</param>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            // The index selection is ignored here; derived classes that need it override this
            // overload.
            UpdateData();
        }

        /// <summary>
        /// Updates the model with the new trace data.
        /// </summary>
        /// <param name="traceData">Trace data to update the model with.</param>
        protected void UpdateData(IEnumerable<GenericWaveform<TTraceDataType>> traceData)
        {
            // traceData must not be null; Select throws on null before the base null check is
            // reached.
            UpdateData(traceData.Select(x => x.Samples));
        }

        /// <summary>
        /// Update the YAxis Range
        /// </summary>
        /// <param name="value">Y Axis Range.</param>
        protected override void OnYAxisRangeChange(Range value)
        {
            // The comparison skips the instrument round trip when the configuration already has
            // this range.
            if (Trace.GraphConfiguration != null && Trace.GraphConfiguration.YAxisRange != value)
            {
                var updateAction = new UpdateAction(() =>
                {
                    Trace.GraphConfiguration.YAxisRange = value;
                    UpdateYAxisRange();
                }, UpdateBehavior.ImmediateWhenTaskNotRunning);
                InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
            }
        }

        /// <summary>
        /// Creates a default graph configuration attribute view model
        /// </summary>
        protected void CreateDefaultGraphConfigurationViewModelAttributes()
        {
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                var graphConfiguration = Trace.GraphConfiguration as DefaultGraphConfiguration;
                if (graphConfiguration != null)
                {
                    // The auto scale state is read once here as well as in the change handler, so
                    // the first view reflects the current value.
                    YAxisAutoScale = graphConfiguration.AutoScaleAttribute.CurrentValue ? RangeAdjuster.FitVisibleLoosely : RangeAdjuster.None;
                    GraphConfigurationViewModel.AddAttribute(graphConfiguration.AutoScaleAttribute, () =>
                    {
                        if (graphConfiguration.AutoScaleAttribute.CurrentValue)
                        {
                            YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                            // Turning auto scale on refreshes data so the loose fit is computed
                            // from the current samples.
                            UpdateData();
                        }
                        else
                        {
                            YAxisAutoScale = RangeAdjuster.None;
                        }
                    }, Strings.AutoScale);
                    GraphConfigurationViewModel.AddAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);
                    GraphConfigurationViewModel.AddAttribute(graphConfiguration.YAxisMinimumAttribute, UpdateYAxisRange, Strings.YAxisMinimumValue);
                    // Applies the stored min and max once after registering handlers; later
                    // changes arrive through the handlers.
                    UpdateYAxisRange();
                }
            }
        }
    }
}
