/*
 * Shows the power waveform of its trace as a single line plot. The x-axis is in seconds from the
 * waveform timing, and the y label and formatter come from the trace's y-axis information. The
 * constructor sets these and loads the first data. Each later UpdateData call reapplies the y-axis
 * settings, plots the one waveform, then updates the cursors.
 */
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a class which is the trace view model for the <see cref="AnalogPowerTrace"/> class.
    /// </summary>
    internal sealed class AnalogPowerTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, IAnalogPowerTraceViewModel
    {
        private const string XAxisLabelValue = "s";

        public AnalogPowerTraceViewModel(IAnalogPowerTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            AnalogPowerTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
            };
            XAxisLabel = XAxisLabelValue;
            YAxisLabel = trace.YAxisInformation.Label;
            YAxisValueFormatter = trace.YAxisInformation.ValuePresenter;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdateData();
        }

        /// <summary>
        /// The x-axis major divisions use count mode with the default division count.
        /// </summary>
        public override RangeDivisionsMode XAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultXAxisDivisionsForCountMode);
        
        private IAnalogPowerTrace AnalogPowerTrace { get; set; }

        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        public override void UpdateData()
        {
            // With no waveform, the labels, data and cursors keep their previous state.
            if (AnalogPowerTrace.AnalogWaveform == null)
            {
                return;
            }

            // As the custom formatter is not serializable, need to redefine the YAxisLabel and YAxisValueFormatter here
            YAxisLabel = AnalogPowerTrace.YAxisInformation.Label;
            YAxisValueFormatter = AnalogPowerTrace.YAxisInformation.ValuePresenter;
            // The single waveform is wrapped in a one-element array because the base update takes
            // a collection.
            base.UpdateData(new [] { AnalogPowerTrace.AnalogWaveform });
            UpdateCursors();
        }
    }
}
