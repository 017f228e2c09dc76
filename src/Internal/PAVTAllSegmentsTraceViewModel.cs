using System.Collections.Generic;
using NationalInstruments.Controls;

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
