using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for an in-band emissions trace: one line plot per waveform, the emissions in the
    /// trace color and the mask after it, in percent against frequency.
    /// </summary>
    internal sealed class InBandEmissionsTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InBandEmissionsTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The in-band emissions trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public InBandEmissionsTraceViewModel(IInBandEmissionsTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            InBandEmissionsTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            UpdatePlots(trace.PlotLegendLabels.Count());
            XAxisLabel = trace.XAxisLabel;
            YAxisLabel = Strings.PercentSign;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdatePlotLegend(trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        private IInBandEmissionsTrace InBandEmissionsTrace { get; }

        /// <summary>
        /// Shows the waveforms of the selected indices.
        /// </summary>
        /// <param name="selectedIndices">Selected trace indices.</param>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            ShowWaveforms(InBandEmissionsTrace.GetTraceDataForSelectedIndices(selectedIndices));
        }

        /// <summary>
        /// Shows the waveforms of the default indices.
        /// </summary>
        public override void UpdateData()
        {
            ShowWaveforms(InBandEmissionsTrace.GetDefaultTraceData());
        }

        private void ShowWaveforms(AnalogWaveform<float>[] analogWaveforms)
        {
            UpdatePlots(analogWaveforms.Length);
            base.UpdateData(analogWaveforms);
        }
    }
}
