/*
 * Shows one modulation-accuracy trace as a single line plot in the trace color, on axes chosen
 * from the X-axis type. The Y-axis label, value formatter and range follow the trace's units
 * attribute: a change to that attribute runs UpdateYAxis through the model attribute action list.
 * With manual Y scaling, UpdateYAxis converts the stored minimum and maximum between percent and
 * dB. PreviousUnitValue holds the unit those bounds were last expressed in, so it is refreshed
 * after each conversion and each data update. Data is pulled from the trace by selected indices;
 * data pushed through UpdateTraceData is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for adhoc and modulation accuracy analysis in the Spectrum Graph.
    /// </summary>
    internal class ModAccTraceViewModel : BaseAnalogWaveformTraceViewModel, IModAccTraceViewModel
    {
        private const double DBMaxDefault = 0;
        private const double PercentMax = 100;
        private const double PercentMin = 0;
        private const double PhaseMax = 180;
        private const double PhaseMin = -180;
        /// <summary>
        /// Floor for PercentToDB: zero, negative or very small percentages all map to -100 dB.
        /// </summary>
        private const double YAxisRangeValue = -100;
        /// <summary>
        /// Maps a units string to its axis label and formatter; dB and dBm share the base "F2" dB
        /// formatter, and percent shows only a percent sign as its label.
        /// </summary>
        private readonly IReadOnlyDictionary<string, Tuple<string, ValuePresenter>> yAxisLabelAndPresenter;
        private readonly ValuePresenter percentageValueFormatter = (ValuePresenter)RFSigAnResources.GetReference()["PercentageYAxisFormatter"];
        private readonly ValuePresenter degreeYAxisFormatter = (ValuePresenter)RFSigAnResources.GetReference()["DegreeYAxisFormatter"];

        /// <summary>
        /// External Mod Acc Trace view model constructor
        /// </summary>
        /// <param name="trace">Mod Acc Trace.</param>
        /// <param name="xAxisType">Axis type. AxisType.Integer if axis type is symbol table or OFDM; AxisType.Double if axis type is Time.</param>
        /// <param name="label">Label for trace.</param>
        /// <param name="instrumentViewModel">Instrument view model associated with this view model</param>
        public ModAccTraceViewModel(IModAccTrace trace, AxisType xAxisType, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel, CreateGraphAxes(xAxisType))
        {
            // An integer X axis gets an integer formatter; a time axis gets an SI formatter.
            XAxisTimeValueFormatter = xAxisType == AxisType.Integer ? (ValuePresenter)new AxisIntegerValueFormatter() : new AxisSIValueFormatter(1);
            yAxisLabelAndPresenter = new Dictionary<string, Tuple<string, ValuePresenter>>()
            {
                { Strings.PercentLabel, Tuple.Create(Strings.PercentSign, percentageValueFormatter) },
                { Strings.DegreesLabel, Tuple.Create(Strings.DegreesLabel, degreeYAxisFormatter) },
                { Strings.DbLabel, Tuple.Create(Strings.DbLabel, (ValuePresenter)DBUnitsYAxisValueFormatter) },
                { Strings.DbmLabel, Tuple.Create(Strings.DbmLabel, (ValuePresenter)DBUnitsYAxisValueFormatter) }
            };
            // The constructor throws InvalidCastException if the given IModAccTrace is not a
            // ModAccTrace.
            ModAccTrace = (ModAccTrace)trace;

            // Setup plots for view model
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
            };

            // Handle Y-Axis unit changes
            ModelAttributeActionList.Add(ModAccTrace.UnitsAttribute, UpdateYAxis);
            // The label and formatter are set from the starting unit, and PreviousUnitValue is
            // seeded, so the first unit change converts from that unit.
            UpdateYAxisLabelAndValueFormatter();
            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;

            // Fills TraceData with the trace's default data before any measurement arrives.
            UpdateDefaultTraceData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        private bool IsPhaseTrace
        {
            get
            {
                // Phase traces are detected by the degrees label; UpdateYAxis leaves their Y range
                // untouched.
                if (ModAccTrace.UnitsAttribute.CurrentValue == Strings.DegreesLabel)
                {
                    return true;
                }

                return false;
            }
        }

        private ModAccTrace ModAccTrace { get; set; }

        private string PreviousUnitValue { get; set; }

        /// <summary>
        /// Update the trace data for the model to indicate new data is available.
        /// </summary>
        /// <param name="selectedIndices">Selected trace indices</param>
        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            // The unit is recorded as the data is read, so a later unit switch converts bounds
            // from the unit the shown data uses.
            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;
            var traceData = ModAccTrace.GetTraceDataForSelectedIndices(selectedIndices);
            UpdateData(traceData);
            XAxisLabel = ModAccTrace.XAxisLabel;
            UpdateYAxisLabelAndValueFormatter();
        }

        /// <summary>
        /// Ignores the given trace data; data is taken from the trace by selected indices.
        /// </summary>
        /// <param name="traceData">Spectrum trace data</param>
        public override void UpdateTraceData(IEnumerable<AnalogWaveform<float>> traceData)
        {
        }

        /// <summary>
        /// AxisType.Double gives a double X axis; any other type gives an integer X axis. The Y
        /// axis is a double axis in both cases.
        /// </summary>
        private static AxisCollection CreateGraphAxes(AxisType xAxisType)
        {
            if (xAxisType.Equals(AxisType.Double))
            {
                var axisCollection = new AxisCollection();
                axisCollection.Add(AxisFactory.CreateDoubleXAxis());
                axisCollection.Add(AxisFactory.CreateDoubleYAxis());
                return axisCollection;
            }

            var axisCollection1 = new AxisCollection();
            axisCollection1.Add(AxisFactory.CreateIntXAxis());
            axisCollection1.Add(AxisFactory.CreateDoubleYAxis());
            return axisCollection1;
        }

        /// <summary>
        /// Example: 50% gives 20*log10(0.5) = -6.0206, rounded to -6.02 dB; 100% gives 0 dB;
        /// 0.0001% gives -120, which is clamped to -100. A value of zero or less returns -100
        /// before Log10 is called.
        /// </summary>
        private static double PercentToDB(double val)
        {
            if (val <= 0)
            {
                return YAxisRangeValue;
            }
            else
            {
                return Math.Max(YAxisRangeValue, Math.Round(20 * Math.Log10(val / PercentMax), 2, MidpointRounding.AwayFromZero));
            }
        }

        /// <summary>
        /// Example: -6.02 dB gives 10^(-0.301) * 100 = 50.003, rounded to 50.0%. A value of -100 dB
        /// gives 0.001%, which rounds to 0.0, so a 0% bound comes back as 0.
        /// </summary>
        private static double DBToPercent(double val)
        {
            return Math.Round(Math.Pow(10, val / 20) * PercentMax, 1, MidpointRounding.AwayFromZero);
        }

        private void UpdateDefaultTraceData()
        {
            var defaultTraceData = ModAccTrace.GetDefaultTraceData();
            UpdateData(defaultTraceData);
        }

        /// <summary>
        /// Update the y axis based on the units of measure.
        /// </summary>
        private void UpdateYAxis()
        {
            // Only a manual range is converted; with auto-scale on, the stored bounds are kept as
            // they are.
            if (((IAnalogGraphConfiguration)Trace.GraphConfiguration).AutoScaleAttribute.CurrentValue == false)
            {
                var lowerRange = ((DefaultGraphConfiguration)ModAccTrace.GraphConfiguration).YAxisMinimumAttribute.CurrentValue;
                var upperRange = ((DefaultGraphConfiguration)ModAccTrace.GraphConfiguration).YAxisMaximumAttribute.CurrentValue;

                if (!IsPhaseTrace)
                {
                    // Only percent-to-dB and dB-to-percent switches change the bounds; any other
                    // switch reassigns them unchanged.
                    if (PreviousUnitValue == Strings.PercentLabel && ModAccTrace.UnitsAttribute.CurrentValue == Strings.Db)
                    {
                        upperRange = PercentToDB(upperRange);
                        lowerRange = PercentToDB(lowerRange);
                    }
                    else if (PreviousUnitValue == Strings.Db && ModAccTrace.UnitsAttribute.CurrentValue == Strings.PercentLabel)
                    {
                        upperRange = DBToPercent(upperRange);
                        lowerRange = DBToPercent(lowerRange);
                    }

                    // The YAxisRange setter runs OnYAxisRangeChange and notifies only when the new
                    // range differs from the current one.
                    YAxisRange = new Range<double>(lowerRange, upperRange);
                }
            }

            // The new unit becomes the source for the next conversion. The auto-scale setting is
            // then re-read from the configuration.
            PreviousUnitValue = ModAccTrace.UnitsAttribute.CurrentValue;
            UpdateAutoScale();
            UpdateYAxisLabelAndValueFormatter();
        }

        /// <summary>
        /// Update the Panel Y label to what the current value is in ModAcc
        /// </summary>
        private void UpdateYAxisLabelAndValueFormatter()
        {
            // Units missing from the map show their raw string as the label and use the default
            // formatter.
            if (yAxisLabelAndPresenter.TryGetValue(ModAccTrace.UnitsAttribute.CurrentValue, out var labelAndPresenter))
            {
                YAxisLabel = labelAndPresenter.Item1;
                YAxisValueFormatter = labelAndPresenter.Item2;
            }
            else
            {
                YAxisLabel = ModAccTrace.UnitsAttribute.CurrentValue;
                YAxisValueFormatter = DefaultYAxisValueFormatter;
            }
        }
    }
}
