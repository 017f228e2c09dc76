using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectral flatness trace, shown per selected index or as a default set.
    /// </summary>
    internal interface ISpectralFlatnessTrace : IBaseSpectrumTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the traces corresponding to the indices selected in the viewer
        /// </summary>
        /// <param name="selectedIndexValues">Selected indices that are shared across measurements.</param>
        /// <returns>The shown <see cref="Spectrum{T}" />.</returns>
        public Spectrum<float>[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// Gets the default traces when no indices are selected.
        /// </summary>
        /// <returns>The default shown <see cref="Spectrum{T}" />.</returns>
        public Spectrum<float>[] GetDefaultTraceData();
    }
}
