using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum trace view model that exposes the power units.
    /// </summary>
    internal interface ISpectrumTraceViewModel : IBaseSpectrumTraceViewModel, ITraceViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver
    {
        /// <summary>
        /// Gets the power unit for the given trace.
        /// </summary>
        string PowerUnits { get; }
    }
}
