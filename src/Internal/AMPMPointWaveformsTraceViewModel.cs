/*
 * Displays a point-waveforms trace as two overlaid point plots, the first in the trace colour with
 * plus markers and the second in a selector colour with small ellipses. The x-axis is labelled in
 * dBm and the y-axis label comes from the trace. The constructor builds the plots before the
 * legend and data updates that use them, and each UpdateData call pulls fresh data from the trace.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class AMPMPointWaveformsTraceViewModel : BaseXYTraceViewModel<System.Windows.Point, double>
    {
        private readonly string _xAxisLabelValue = Strings.DbmLabel;

        public AMPMPointWaveformsTraceViewModel(IAMPMPointWaveformsTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            AMPMPointWaveformsTrace = trace;

            var solidColorBrush = PlotColorSelector.GetPlotSolidColorBrush();
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreatePointPlotViewModel(TraceColor, PointShape.Plus, new System.Windows.Size(2,2), 1),
                PlotFactory.CreatePointPlotViewModel(solidColorBrush, PointShape.Ellipse, new System.Windows.Size(1, 1), 0)
            };

            YAxisLabel = AMPMPointWaveformsTrace.YAxisLabel;
            XAxisLabel = _xAxisLabelValue;

            CreateDefaultGraphConfigurationViewModelAttributes();
            // The x-axis auto-scales to fit the visible data loosely instead of using a fixed
            // range.
            XAxisAutoScale = RangeAdjuster.FitVisibleLoosely;

            UpdatePlotLegend(Trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        public override ValueFormatter XAxisValueFormatter 
        { 
            get 
            {
                // particularly for null, we still need had a height of the x-axis
                // so we are using the plugin default for now.
                return null; 
            } 
        }

        private IAMPMPointWaveformsTrace AMPMPointWaveformsTrace { get; }

        public override void UpdateData()
        {
            // Passes the trace's current data to the base XY update on every call; nothing is
            // cached here.
            UpdateData(AMPMPointWaveformsTrace.GetTraceData());
        }
    }
}
