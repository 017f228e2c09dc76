using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Point waveform trace that can hold several waveforms selected by index, with axis
    /// information.
    /// </summary>
    internal interface IPointWaveformArrayTrace : ITrace, IResult, IConfigurationExchange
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
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="PointWaveform" />.</returns>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        /// <returns>The default <see cref="PointWaveform" />.</returns>
        public IEnumerable<PointWaveform> GetDefaultTraceData();
    }
}
