using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a spectral flatness mean trace: one line plot per waveform, in percent
    /// against an integer X axis.
    /// </summary>
    internal sealed class SpectralFlatnessMeanTraceViewModel : BaseAnalogWaveformTraceViewModel<long>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpectralFlatnessMeanTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The spectral flatness mean trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public SpectralFlatnessMeanTraceViewModel(ISpectralFlatnessMeanTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel, CreateGraphAxes())
        {
            SpectralFlatnessMeanTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            UpdatePlots(trace.PlotLegendLabels.Count());
            YAxisLabel = Strings.PercentSign;
            // The X values are whole numbers, matching the integer X-axis configuration of the
            // trace.
            XAxisTimeValueFormatter = new AxisIntegerValueFormatter();
            UpdatePlotLegend(trace.PlotLegendLabels, PlotViewModels);
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc/>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        private ISpectralFlatnessMeanTrace SpectralFlatnessMeanTrace { get; }

        /// <summary>
        /// Shows the waveforms; without any the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveforms = SpectralFlatnessMeanTrace.AnalogWaveforms;
            if (analogWaveforms == null)
            {
                return;
            }

            UpdatePlots(analogWaveforms.Length);
            base.UpdateData(analogWaveforms);
        }

        private static AxisCollection CreateGraphAxes()
        {
            return new AxisCollection { AxisFactory.CreateIntXAxis(), AxisFactory.CreateDoubleYAxis() };
        }
    }
}
