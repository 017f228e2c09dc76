using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a spectrum power trace: one line plot of power against time, with the Y axis
    /// labeled in the trace's power units.
    /// </summary>
    internal sealed class SpectrumPowerTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, ISpectrumPowerTraceViewModel
    {
        private string _powerUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumPowerTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The spectrum power trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public SpectrumPowerTraceViewModel(ISpectrumPowerTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            SpectrumPowerTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
            };
            XAxisLabel = Strings.S;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc/>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        /// <summary>
        /// Gets the power units of the waveform; they also label the Y axis.
        /// </summary>
        public string PowerUnits
        {
            get => _powerUnits;
            private set
            {
                if (_powerUnits != value)
                {
                    _powerUnits = value;
                    YAxisLabel = value;
                    NotifyPropertyChanged(nameof(PowerUnits));
                }
            }
        }

        private ISpectrumPowerTrace SpectrumPowerTrace { get; }

        /// <summary>
        /// Shows the power waveform; without one the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveform = SpectrumPowerTrace.AnalogWaveform;
            if (analogWaveform == null)
            {
                return;
            }

            PowerUnits = SpectrumPowerTrace.PowerUnits;
            base.UpdateData(new[] { analogWaveform });
            UpdateCursors();
        }
    }
}
