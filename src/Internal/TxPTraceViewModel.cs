using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a transmit power trace: one line plot of power against time.
    /// </summary>
    internal sealed class TxPTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxPTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The transmit power trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public TxPTraceViewModel(ITxPTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            TxPTrace = trace;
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

        private ITxPTrace TxPTrace { get; }

        /// <summary>
        /// Shows the power waveform; without one the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveform = TxPTrace.AnalogWaveform;
            if (analogWaveform == null)
            {
                return;
            }

            // The Y axis is labeled with the units of the power maximum, which follow the
            // driver's power units.
            if (TxPTrace.GraphConfiguration is IPowerGraphConfiguration powerGraphConfiguration)
            {
                YAxisLabel = powerGraphConfiguration.YAxisMaximumAttribute.Units.FormattedUnits;
            }

            base.UpdateData(new[] { analogWaveform });
            UpdateCursors();
        }
    }
}
