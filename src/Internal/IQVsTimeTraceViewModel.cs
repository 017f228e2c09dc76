/*
 * Shows an IQVsTimeTrace on a graph with time on the x axis and volts on the y axis. The
 * constructor asks the strategy for the plots, fills the legend from the trace's labels and loads
 * the default data. Later UpdateData calls fetch waveforms for the selected indices from the same
 * trace.
 */
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IQVsTimeTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
    {
        /// <summary>
        /// Shared by the SI formatters on both axes.
        /// </summary>
        private const int DecimalPlaces = 1;
        private readonly IQVsTimeTrace _trace;

        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <summary>
        /// The time axis uses a fixed count of 11 major divisions.
        /// </summary>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(11);

        public IQVsTimeTraceViewModel(IQVsTimeTrace trace, string label, IInstrumentViewModel instrumentViewModel, IIQVsTimeTraceStrategy traceStrategy)
            : base(trace, label, instrumentViewModel, null)
        {
            _trace = trace;
            // The plots must exist before UpdatePlotLegend below, which receives PlotViewModels.
            PlotViewModels = traceStrategy.CreatePlotViewModels(this);
            YAxisLabel = NationalInstruments.InstrumentFramework.Resources.Strings.V;
            XAxisLabel = NationalInstruments.InstrumentFramework.Resources.Strings.S;
            YAxisValueFormatter = new AxisSIValueFormatter(DecimalPlaces, true);
            XAxisTimeValueFormatter = new AxisSIValueFormatter(DecimalPlaces, true);
            UpdatePlotLegend(_trace.PlotLegendLabels, PlotViewModels);
            // Loads the first-leaf data at construction, so the graph is filled before any index
            // is selected.
            UpdateDefaultTraceData();
        }

        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            // Swaps the index list for the waveforms the trace returns for those indices, then
            // hands them to the base update.
            base.UpdateData(_trace.GetTraceDataForSelectedIndices(selectedIndices));
        }

        private void UpdateDefaultTraceData()
        {
            IEnumerable<AnalogWaveform<float>> waveforms = _trace.GetDefaultTraceData();
            base.UpdateData(waveforms);
        }
    }
}
