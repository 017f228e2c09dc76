/*
 * Callback contract invoked when an index selector's selection changes.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public interface IIndexSelectorObserver
    {
        void OnIndexSelectorChange();
    }
}
