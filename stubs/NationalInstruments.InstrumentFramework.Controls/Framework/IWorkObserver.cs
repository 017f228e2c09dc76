// Stand-in for the host framework's observer of background work.
namespace NationalInstruments.InstrumentFramework
{
    using System;

    /// <summary>
    /// Told how a piece of background work ended.
    /// </summary>
    public interface IWorkObserver
    {
        /// <summary>
        /// Called when the work was canceled.
        /// </summary>
        void OnWorkCanceled();

        /// <summary>
        /// Called when the work completed.
        /// </summary>
        void OnWorkComplete();

        /// <summary>
        /// Called when the work failed.
        /// </summary>
        void OnWorkException(AggregateException exception);
    }
}
