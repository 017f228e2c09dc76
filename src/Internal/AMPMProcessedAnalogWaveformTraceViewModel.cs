/*
 * Draws the processed waveform array of its trace as line plots, with volts on the y-axis and
 * seconds on the x-axis. The x values come from each waveform's timing data. The constructor sets
 * up two line plots, applies the legend labels and loads the initial data.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Resources;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class AMPMProcessedAnalogWaveformTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IAMPMProcessedAnalogWaveformTraceViewModel
    {
        public AMPMProcessedAnalogWaveformTraceViewModel(IAMPMProcessedAnalogWaveformTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            AMPMProcessedAnalogWaveformTrace = trace;
            YAxisLabel = Strings.V;
            XAxisLabel = Strings.S;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 1),
                PlotFactory.CreateLinePlotViewModel(PlotColorSelector.GetPlotSolidColorBrush(), 0)
            };
            UpdatePlotLegend(Trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        private IAMPMProcessedAnalogWaveformTrace AMPMProcessedAnalogWaveformTrace { get; }

        public override void UpdateData()
        {
            // When the trace has no array yet, the previous plot data is left untouched; otherwise
            // the whole array goes to the base update.
            if (AMPMProcessedAnalogWaveformTrace.ProcessedWaveforms == null)
            {
                return;
            }

            base.UpdateData(AMPMProcessedAnalogWaveformTrace.ProcessedWaveforms);
        }
    }
}
