using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for an AM-PM analog waveform trace: one line plot against time, with the Y axis
    /// labeled in the units the driver reports for the waveform.
    /// </summary>
    internal sealed class AMPMAnalogWaveformTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IAMPMAnalogWaveformTraceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AMPMAnalogWaveformTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The AM-PM analog waveform trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public AMPMAnalogWaveformTraceViewModel(IAMPMAnalogWaveformTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            AMPMAnalogWaveformTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
            };
            XAxisLabel = Strings.S;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            // The units can change with each result, so the label follows the units attribute.
            ModelAttributeActionList.Add(trace.UnitsAttribute, UpdateYAxisLabel);
            UpdateYAxisLabel();
            UpdateData();
        }

        /// <inheritdoc/>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <inheritdoc/>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);

        private IAMPMAnalogWaveformTrace AMPMAnalogWaveformTrace { get; }

        /// <summary>
        /// Shows the waveform; without one the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var analogWaveform = AMPMAnalogWaveformTrace.AnalogWaveform;
            if (analogWaveform == null)
            {
                return;
            }

            UpdateYAxisLabel();
            base.UpdateData(new[] { analogWaveform });
        }

        /// <summary>
        /// Labels the Y axis with the reported units, or with the trace's Y-axis label until units
        /// are reported.
        /// </summary>
        private void UpdateYAxisLabel()
        {
            var units = AMPMAnalogWaveformTrace.UnitsAttribute.CurrentValue;
            YAxisLabel = string.IsNullOrEmpty(units) ? AMPMAnalogWaveformTrace.YAxisLabel : units;
        }
    }
}
