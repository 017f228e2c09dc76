using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a harmonics trace: one line plot per harmonic waveform, the first in the
    /// trace color.
    /// </summary>
    internal sealed class HarmTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IHarmTraceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HarmTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The harmonics trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public HarmTraceViewModel(IHarmTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            HarmTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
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

        private IHarmTrace HarmTrace { get; }

        /// <summary>
        /// Shows the harmonic waveforms; without any the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveforms = HarmTrace.AnalogWaveforms;
            if (analogWaveforms == null)
            {
                return;
            }

            // The Y axis is labeled with the units of the power maximum, which follow the
            // driver's power units.
            if (HarmTrace.GraphConfiguration is IPowerGraphConfiguration powerGraphConfiguration)
            {
                YAxisLabel = powerGraphConfiguration.YAxisMaximumAttribute.Units.FormattedUnits;
            }

            UpdatePlots(analogWaveforms.Length);
            base.UpdateData(analogWaveforms);
        }
    }
}
