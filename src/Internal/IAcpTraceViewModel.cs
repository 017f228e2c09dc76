/*
 * A spectrum trace view model that also exposes its power units as text.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IAcpTraceViewModel : IBaseSpectrumTraceViewModel
    {
        string PowerUnits { get; }
    }
}
