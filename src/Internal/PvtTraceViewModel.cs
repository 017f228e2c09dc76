using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a power versus time trace: one line plot per waveform of the selected
    /// segments, the first in the trace color.
    /// </summary>
    internal sealed class PvtTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PvtTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The power versus time trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public PvtTraceViewModel(IPvtTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            PvtTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            // One plot per legend label, so the legend finds a plot for each of its labels.
            UpdatePlots(trace.PlotLegendLabels.Count());
            XAxisLabel = Strings.S;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdatePlotLegend(trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc/>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        private IPvtTrace PvtTrace { get; }

        /// <summary>
        /// Shows the waveforms of the selected segments.
        /// </summary>
        /// <param name="selectedIndices">Selected trace indices.</param>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            ShowWaveforms(PvtTrace.GetTraceDataForSelectedIndices(selectedIndices));
        }

        /// <summary>
        /// Shows the waveforms of the default segments.
        /// </summary>
        public override void UpdateData()
        {
            ShowWaveforms(PvtTrace.GetDefaultTraceData());
        }

        private void ShowWaveforms(IEnumerable<AnalogWaveform<float>> traceData)
        {
            // Attributes that hold no float waveform give no waveform to draw.
            var waveforms = traceData.Where(waveform => waveform != null).ToList();
            if (!waveforms.Any())
            {
                return;
            }

            // The Y axis takes the units of the first waveform attribute.
            YAxisLabel = PvtTrace.YAxisLabel;
            UpdatePlots(waveforms.Count);
            base.UpdateData(waveforms);
        }
    }
}
