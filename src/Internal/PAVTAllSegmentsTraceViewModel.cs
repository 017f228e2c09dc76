using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A view model for a all segments trace.
    /// </summary>
    internal sealed class PAVTAllSegmentsTraceViewModel : BaseAnalogWaveformTraceViewModel<double>,
        IPAVTAllSegmentsTraceViewModel
    {
        private readonly string _xAxisLabelValue;
        /// <summary>
        /// Count of segments that already have a plot; it only grows, so plots are never removed
        /// when fewer segments arrive.
        /// </summary>
        private int _previousTraceLength;
        private readonly IPAVTAllSegmentsTrace _pavtAllSegmentsTrace;

        /// <summary>
        /// Initializes a new instance of the <see cref="PAVTAllSegmentsTraceViewModel"/> class.
        /// </summary>
        /// <param name="trace">The all segments trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public PAVTAllSegmentsTraceViewModel(IPAVTAllSegmentsTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            _pavtAllSegmentsTrace = trace;
            _xAxisLabelValue = Strings.S;
            // Starts without plots; UpdatePlots adds one per segment as data arrives.
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            XAxisLabel = _xAxisLabelValue;
            YAxisLabel = trace.YAxisLabel;
            XAxisTimeValueFormatter = new AxisSIValueFormatter(1, true);
            UpdateData(selectedIndices: null);
        }

        /// <summary>
        /// Gets the x axis data source that the trace updates when the XAxis of the graph is modified.
        /// </summary>
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

        /// <summary>
        /// Updates trace data.
        /// </summary>
        /// <param name="selectedIndices"> Indicates what segment of analog waveform to plot.</param>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            AnalogWaveform<float>[] analogWaveformArray = _pavtAllSegmentsTrace.AnalogWaveforms;
            // Plots must exist before the data is applied so every segment has a plot to draw
            // into.
            UpdatePlots();
            base.UpdateData(analogWaveformArray);
        }

        /// <summary>
        /// Updates the plot with new plots for additionals segments (triggers) in the data coming from the driver.
        /// </summary>
        private void UpdatePlots()
        {
            // Adds only the missing plots: e.g. going from 3 to 5 segments adds plots for indices
            // 3 and 4.
            if (_previousTraceLength < _pavtAllSegmentsTrace.AnalogWaveforms.Length)
            {
                for (var i = _previousTraceLength; i < _pavtAllSegmentsTrace.AnalogWaveforms.Length; i++)
                {
                    PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, i));
                }

                _previousTraceLength = _pavtAllSegmentsTrace.AnalogWaveforms.Length;
            }
        }
    }
}
