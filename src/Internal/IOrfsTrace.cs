using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// ORFS trace, shown per selected index or as a default set of point waveforms.
    /// </summary>
    internal interface IOrfsTrace : ITrace, IResult, IConfigurationExchange
    {
        public string YAxisLabel { get; }

        /// <summary>
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="PointWaveform" />.</returns>
        public PointWaveform[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        public PointWaveform[] GetDefaultTraceData();
    }
}
