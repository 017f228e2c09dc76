/*
 * Declares no members of its own beyond ITraceViewModel.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IConstellationTraceViewModel : ITraceViewModel
    {
    }
}
