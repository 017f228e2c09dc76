using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for an unused tone error mean trace: one line plot per waveform, in percent
    /// against time.
    /// </summary>
    internal sealed class UnusedToneErrorMeanTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnusedToneErrorMeanTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The unused tone error mean trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public UnusedToneErrorMeanTraceViewModel(IUnusedToneErrorMeanTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            UnusedToneErrorMeanTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            UpdatePlots(trace.PlotLegendLabels.Count());
            XAxisLabel = Strings.S;
            YAxisLabel = Strings.PercentSign;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdatePlotLegend(trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc/>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        private IUnusedToneErrorMeanTrace UnusedToneErrorMeanTrace { get; }

        /// <summary>
        /// Shows the waveforms; without any the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveforms = UnusedToneErrorMeanTrace.AnalogWaveforms;
            if (analogWaveforms == null)
            {
                return;
            }

            UpdatePlots(analogWaveforms.Length);
            base.UpdateData(analogWaveforms);
        }
    }
}
