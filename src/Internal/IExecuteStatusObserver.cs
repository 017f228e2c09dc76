/*
 * Receives two notifications: when execution begins waiting, and when it completes or is
 * cancelled.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IExecuteStatusObserver
    {
        void OnWaiting();
        void OnCompleteOrCancel();
    }
}
