using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum power trace view model that exposes the power units.
    /// </summary>
    internal interface ISpectrumPowerTraceViewModel : IBaseAnalogWaveformTraceViewModel, ITraceViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver
    {
        /// <summary>
        /// Gets the power unit for the given trace.
        /// </summary>
        string PowerUnits { get; }
    }
}
