/*
 * Builds the view model for a trace that holds an array of float analog waveforms, with one plot
 * view model per plot legend label of the trace. The constructor copies the axis labels and the Y
 * formatter from the trace's axis information, builds the plots, labels them with UpdatePlotLegend
 * and then loads the current waveforms with UpdateData. UpdateData passes the trace's waveforms to
 * the base class only when the trace returns a non-null array.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.Plugins;

#nullable enable

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Creates view model for the analog waveform trace.
    /// </summary>
    internal sealed class AnalogWaveformArrayTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IAnalogWaveformArrayTraceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogWaveformArrayTraceViewModel"/> class.
        /// </summary>
        /// <param name="trace">The ITrace interface.</param>
        /// <param name="label">The trace label.</param>
        /// <param name="instrumentViewModel">The InstrumentViewModel instance.</param>
        public AnalogWaveformArrayTraceViewModel(IAnalogWaveformArrayTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(
                trace,
                label,
                instrumentViewModel,
                null)
        {
            AnalogWaveformArrayTrace = trace;
            YAxisLabel = trace.YAxisInformation.Label;
            XAxisLabel = trace.XAxisInformation.Label;
            YAxisValueFormatter = trace.YAxisInformation.ValuePresenter;
            // The number of legend labels sets how many plots are created; for example, three
            // labels give three plot view models.
            var plotLegendCount = AnalogWaveformArrayTrace.PlotLegendLabels.Count();
            PlotViewModels = CreatePlotViewModels(trace.PlotType, plotLegendCount);
            // X axis values are shown with one decimal place, and each label TextBlock is made at
            // least 41 wide.
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            // This runs after PlotViewModels is assigned, because the new plots are the ones that
            // receive the legend labels.
            UpdatePlotLegend(AnalogWaveformArrayTrace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        /// <inheritdoc />
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc />
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; }
            = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        /// <summary>
        /// Gets the analog waveform array trace.
        /// </summary>
        private IAnalogWaveformArrayTrace AnalogWaveformArrayTrace { get; }

        /// <inheritdoc />
        public override void UpdateData()
        {
            // AnalogWaveforms reads the current value of the first data attribute, which may be
            // null; when it is null, nothing is passed to the base.
            if (AnalogWaveformArrayTrace.AnalogWaveforms != null)
            {
                base.UpdateData(AnalogWaveformArrayTrace.AnalogWaveforms);
            }
        }

        /// <summary>
        /// Only Line and LineAndPoint produce plots, and any other plot type gives an empty
        /// collection. For those two types, the first plot always uses TraceColor and is added even
        /// when the count is zero.
        /// </summary>
        private NotifyingCollection<IPlotViewModel> CreatePlotViewModels(PlotType plotType, int numberOfPlotViewModels)
        {
            var lineAndPointColor = PlotColorSelector.GetListOfPlotSolidColorBrushes(numberOfPlotViewModels - 1);
            var plotViewModels = new NotifyingCollection<IPlotViewModel>();
            if (plotType == PlotType.Line)
            {
                plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, 1));
                // Remaining traces use the LineAndPoint color list
                for (int i = 0; i < (numberOfPlotViewModels - 1); i++)
                {
                    // With four plots, brushes 0 to 2 from the color list go to plots two to four.
                    plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(lineAndPointColor.ElementAt(i), i));
                }
            }
            else if (plotType == PlotType.LineAndPoint)
            {
                plotViewModels.Add(PlotFactory.CreateDefaultLineAndPointPlotViewModel(TraceColor));
                for (int i = 0; i < (numberOfPlotViewModels - 1); i++)
                {
                    plotViewModels.Add(PlotFactory.CreateDefaultLineAndPointPlotViewModel(lineAndPointColor.ElementAt(i)));
                }
            }

            return plotViewModels;
        }
    }
}
