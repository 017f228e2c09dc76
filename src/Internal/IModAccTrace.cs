using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Modulation accuracy trace contract, shown per selected index or as a default set.
    /// </summary>
    internal interface IModAccTrace : IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        public string XAxisLabel { get; }

        /// <summary>
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="AnalogWaveform{T}" />.</returns>
        public AnalogWaveform<float>[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        /// <returns>The default shown <see cref="AnalogWaveform{T}" />.</returns>
        public AnalogWaveform<float>[] GetDefaultTraceData();
    }
}
