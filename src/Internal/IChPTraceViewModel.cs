/*
 * Adds no members and extends ITraceViewModel, not the spectrum trace view model.
 */
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IChPTraceViewModel : ITraceViewModel
    {
    }
}
