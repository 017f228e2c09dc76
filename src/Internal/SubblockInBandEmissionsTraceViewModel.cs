/*
 * Shows the subblock in-band emissions trace as two line plots: the first in the trace color, with
 * a value of 1 passed to the factory, and the second in a brush from the plot color selector. Data
 * for the chosen indices is fetched from the trace and handed to the base class. The legend skips
 * the first plot and its label, so only the later plots get legend entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class SubblockInBandEmissionsTraceViewModel : BaseXYTraceViewModel<Point, double>
    {
        public SubblockInBandEmissionsTraceViewModel(ISubblockInBandEmissionsTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            SubblockInBandEmissionsTrace = trace;
            SolidColorBrush lineBrush = PlotColorSelector.GetPlotSolidColorBrush();
            var plotViewModels = new NotifyingCollection<IPlotViewModel>();
            plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, 1));
            plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(lineBrush));
            PlotViewModels = plotViewModels;
            // _yAxisLabelValue has a field initializer, so it is already set when the constructor
            // body runs.
            YAxisLabel = _yAxisLabelValue;
            XAxisLabel = SubblockInBandEmissionsTrace.XAxisLabel;
            CreateDefaultGraphConfigurationViewModelAttributes();
            XAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
            // Runs after PlotViewModels is set, because the legend pairs labels with these plots.
            UpdatePlotLegend(Trace.PlotLegendLabels, PlotViewModels);
        }

        public ISubblockInBandEmissionsTrace SubblockInBandEmissionsTrace { get; private set; }

        private readonly string _yAxisLabelValue = Strings.DbLabel;

        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            IEnumerable<PointWaveform> traceDataForSelectedIndices =
                    SubblockInBandEmissionsTrace.GetTraceDataForSelectedIndices(selectedIndices);
            UpdateData(traceDataForSelectedIndices);
        }

        protected override void UpdatePlotLegend(IEnumerable<string> plotLegendLabels, IEnumerable<IPlotViewModel> plotViewModels)
        {
            // Both sequences skip one item, so label n+1 still lines up with plot n+1; for
            // example, labels A and B with the two plots give a legend entry only for the second
            // plot, labelled B.
            base.UpdatePlotLegend(plotLegendLabels.Skip(1), plotViewModels.Skip(1));
        }

        private void UpdateDefaultTraceData()
        {
            IEnumerable<PointWaveform> defaultTraceData =
                    SubblockInBandEmissionsTrace.GetDefaultTraceData();
            UpdateData(defaultTraceData);
        }
    }
}
