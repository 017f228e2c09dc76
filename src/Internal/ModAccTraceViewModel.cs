using System;
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Generic over the x-axis value type; the constructor picks integer or double axes and the
    /// matching formatter from the AxisType argument.
    /// </summary>
    internal sealed class ModAccTraceViewModel<XAxisType> : BaseAnalogWaveformTraceViewModel<XAxisType>, IModAccTraceViewModel
    {
        private const double DBMaxDefault = 0.0;
        private const double PercentMax = 100.0;
        private const double PercentMin = 0.0;
        private const double PhaseMax = 180.0;
        private const double PhaseMin = -180.0;
        private const double YAxisRangeValue = -100;
        private readonly IYAxisInformation _yAxisInformation;
        private readonly PlotType _plotType;

        /// <summary>
        /// Explicitly defining Major Divisions Mode For XAxis as Chart rendering does not honour
        /// default properties for XAxis for a single trace.
        /// </summary>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(11);

        /// <summary>
        /// The trace argument is cast to ModAccTrace, so passing any other IModAccTrace
        /// implementation throws InvalidCastException.
        /// </summary>
        public ModAccTraceViewModel(IModAccTrace trace, AxisType xAxisType, string label,
            IInstrumentViewModel instrumentViewModel, IYAxisInformation yAxisInformation, PlotType plotType) : base(
            trace, label, instrumentViewModel, CreateGraphAxes(xAxisType))
        {
            XAxisTimeValueFormatter = xAxisType == AxisType.Integer ? new AxisIntegerValueFormatter() : new AxisSIValueFormatter(1, true);
            _yAxisInformation = yAxisInformation;
            _plotType = plotType;
            ModAccTrace = (ModAccTrace)trace;
            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreatePlotViewModel(_plotType, TraceColor)
            };
            // A change of units reruns UpdateYAxis, which converts a manual y range between
            // percent and dB using PreviousUnitValue.
            ModelAttributeActionList.Add(ModAccTrace.UnitsAttribute, () => UpdateYAxis());
            UpdateYAxisLabelAndValueFormatter();
            // The default waveform is pushed at construction so the graph shows data before the
            // first UpdateData call.
            UpdateDefaultTraceData();
        }

        public override void InitializeView()
        {
            base.InitializeView();
            //Update YAxis when Trace has been initialized.
            if (ModAccTrace != null)
            {
                UpdateYAxis();
            }
        }

        /// <summary>
        /// Gets the x axis data source that the trace updates when the XAxis of the graph is modified.
        /// </summary>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <summary>
        /// Gets whether the trace units are degrees.
        /// </summary>
        private bool IsPhaseTrace => ModAccTrace.UnitsAttribute.CurrentValue == Strings.DegreesLabel ? true : false;

        private ModAccTrace ModAccTrace { get; set; }

        private string PreviousUnitValue { get; set; }

        /// <summary>
        /// Updates Analog waveforms for the trace
        /// </summary>
        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            // The unit is recorded here so the next units change can tell which unit the current y
            // range is expressed in.
            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;
            var analogWaveformData = ModAccTrace.GetTraceDataForSelectedIndices(selectedIndices);
            base.UpdateData(analogWaveformData);
            XAxisLabel = ModAccTrace.XAxisLabel;
        }

        /// <summary>
        /// Creates graph axes for this pot (user interface graph), not the trace itself.
        /// </summary>
        private static AxisCollection CreateGraphAxes(AxisType xAxisType)
        {
            if (xAxisType.Equals(AxisType.Double))
            {
                return new AxisCollection { AxisFactory.CreateDoubleXAxis(), AxisFactory.CreateDoubleYAxis() };
            }
            return new AxisCollection { AxisFactory.CreateIntXAxis(), AxisFactory.CreateDoubleYAxis() };
        }

        /// <summary>
        /// This method is used to update the trace with default value in case of spectrum switching.
        /// </summary>
        private void UpdateDefaultTraceData()
        {
            var defaultAnalogWaveform = ModAccTrace.GetDefaultTraceData();
            base.UpdateData(defaultAnalogWaveform);
        }

        /// <summary>
        /// Updates the YAxis value of the Plot
        /// </summary>
        private void UpdateYAxis()
        {
            // With autoscale on, the stored range is left untouched and only autoscale and the
            // label are refreshed.
            if (!((IAnalogGraphConfiguration)Trace.GraphConfiguration).AutoScaleAttribute.CurrentValue)
            {
                double min = ((DefaultGraphConfiguration)ModAccTrace.GraphConfiguration).YAxisMinimumAttribute.CurrentValue;
                double max = ((DefaultGraphConfiguration)ModAccTrace.GraphConfiguration).YAxisMaximumAttribute.CurrentValue;

                // Phase traces in degrees keep their range; only percent and dB ranges are
                // converted or reapplied.
                if (!IsPhaseTrace)
                {
                    // Only a direct percent-to-dB or dB-to-percent switch converts the bounds; any
                    // other unit pair reapplies the stored min and max as they are.
                    if (PreviousUnitValue == Strings.PercentLabel && ModAccTrace.UnitsAttribute.CurrentValue == Strings.Db)
                    {
                        // YAxisRangeValue is passed as the second argument to PercentToDB for both
                        // bounds.
                        max = this.PercentToDB(max, YAxisRangeValue);
                        min = this.PercentToDB(min, YAxisRangeValue);
                    }
                    else if (PreviousUnitValue == Strings.Db && ModAccTrace.UnitsAttribute.CurrentValue == Strings.PercentLabel)
                    {
                        max = this.DBToPercent(max);
                        min = this.DBToPercent(min);
                    }

                    // Range is built as (min, max) after conversion, so both bounds stay in the
                    // same unit.
                    YAxisRange = new Range<double>(min, max);
                }
            }

            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;

            // Runs even when autoscale is on, so label and formatter follow the unit in every
            // case.
            UpdateAutoScale();
            UpdateYAxisLabelAndValueFormatter();
        }

        private void UpdateYAxisLabelAndValueFormatter()
        {
            YAxisLabel = _yAxisInformation.Label;
            YAxisValueFormatter = _yAxisInformation.ValuePresenter;
        }
    }
}
