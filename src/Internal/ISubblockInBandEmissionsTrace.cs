using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Subblock in-band emissions trace with point waveforms, shown per selected index or as a
    /// default set.
    /// </summary>
    internal interface ISubblockInBandEmissionsTrace : ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Label shown on the x axis.
        /// </summary>
        public string XAxisLabel { get; }

        /// <summary>
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="PointWaveform" />.</returns>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        /// <returns>The default shown <see cref="PointWaveform" />.</returns>
        public IEnumerable<PointWaveform> GetDefaultTraceData();
    }
}
