using NationalInstruments.InstrumentFramework.Controls;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Point waveform trace with axis information, a plot type, and the combined data or the data
    /// for selected indices.
    /// </summary>
    internal interface IPointWaveformTrace : ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// IXAxisInformation associated with PointWaveformTrace
        /// </summary>
        IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// IYAxisInformation associated with PointWaveformTrace
        /// </summary>
        IYAxisInformation YAxisInformation { get; }

        /// <summary>
        /// Plot type information associated with this PointWaveformTrace
        /// </summary>
        PlotType PlotType { get; }

        /// <summary>
        /// Combined trace data for point waveform trace
        /// </summary>
        IEnumerable<PointWaveform> TraceData { get; }

        /// <summary>
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="PointWaveform" />.</returns>
        public PointWaveform[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        /// <returns>The default <see cref="PointWaveform" />.</returns>
        public PointWaveform[] GetDefaultTraceData();
    }
}
