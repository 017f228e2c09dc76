/*
 * Shows constellation points from a trace as two point plots, white and red, on square axes fixed
 * to plus and minus the constellation axis limit. The constructor loads the trace's default data.
 * Afterwards, UpdateData with selected indices asks the trace for the data of those indices and
 * passes it to the base XY update.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ConstellationTraceViewModel : BaseXYTraceViewModel<ComplexSingle, double>
    {
        private readonly IConstellationTrace _trace;

        public ConstellationTraceViewModel(IConstellationTrace trace, String label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            _trace = trace;

            var plotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreatePointPlotViewModel(Brushes.White, 1),
                PlotFactory.CreatePointPlotViewModel(Brushes.Red,0)
            };
            PlotViewModels = plotViewModels;
            YAxisLabel = string.Empty;
            XAxisLabel = string.Empty;
            // Both axes use the same symmetric range, which keeps the point cloud centred on the
            // origin at equal scale.
            XAxisRange = new Range<double>(-ConstellationTrace.AxisLimit, ConstellationTrace.AxisLimit);
            YAxisRange = new Range<double>(-ConstellationTrace.AxisLimit, ConstellationTrace.AxisLimit);

            UpdatePlotLegend(_trace.PlotLegendLabels, PlotViewModels);
            UpdateDefaultTraceData();
        }

        /// <inheritdoc/>
        public bool IsConstellationPlot => true;

        /// <inheritdoc/>
        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            var inTraceData = _trace.GetTraceDataForSelectedIndices(selectedIndices);

            UpdateData(inTraceData);
        }

        /// <summary>
        /// Only the constructor calls this, so the plot has data before any selection is made.
        /// </summary>
        private void UpdateDefaultTraceData()
        {
            var inTraceData = _trace.GetDefaultTraceData();
            UpdateData(inTraceData);
        }
    }
}
