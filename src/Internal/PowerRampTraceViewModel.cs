/*
 * Builds the graph view for a power-ramp trace. It sets up four colored line plots, percent and
 * seconds axis labels, x values taken from waveform timing, and a legend filled from the trace's
 * labels. The constructor ends by loading the trace's current waveforms. Later refreshes go
 * through the same path, which returns without updating when the trace has no waveform array.
 */
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using System.Linq;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class PowerRampTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IPowerRampTraceViewModel
    {
        #region Constructor

        public PowerRampTraceViewModel(
                IPowerRampTrace trace,
                string label,
                IInstrumentViewModel instrumentViewModel)
            : base(
                  trace,
                  label,
                  instrumentViewModel,
                  null)
        {
            PowerRampTrace = trace;
            YAxisLabel = Strings.PercentSign;
            XAxisLabel = Strings.S;

            NotifyingCollection<IPlotViewModel> plotViewModels = new NotifyingCollection<IPlotViewModel>();

            var plotColorBrushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(NumberOfPlotViewModels);
            // The plot count is fixed at four, whatever number of waveforms the trace holds; each
            // plot gets its index and the brush at that index.
            for (int i = 0; i < NumberOfPlotViewModels; i++)
            {
                plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(plotColorBrushes.ElementAt(i), i));
            }
            PlotViewModels = plotViewModels;

            XAxisTimeValueFormatter = new AxisSIValueFormatter(1);
            // PlotViewModels must be assigned before this call, because the legend is updated
            // against that collection.
            UpdatePlotLegend(PowerRampTrace.PlotLegendLabels, PlotViewModels);

            // Data is loaded last, after the plots, formatter and legend are set up.
            UpdateData();
        }

        #endregion

        #region Properties

        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        private const int NumberOfPlotViewModels = 4;

        private IPowerRampTrace PowerRampTrace { get; }

        #endregion

        #region Implementation

        public override void UpdateData()
        {
            // Skips the refresh when the trace reports a null waveform array; otherwise the array
            // goes to the base overload.
            if (PowerRampTrace.AnalogWaveforms != null)
            {
                UpdateData(PowerRampTrace.AnalogWaveforms);
            }
        }
        #endregion
    }
}
