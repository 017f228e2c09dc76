// Stand-in for the host framework's observer told when a view model is finalized.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Told when the instrument view model it registered with is finalized.
    /// </summary>
    public interface IFinalizeViewModelObserver
    {
        /// <summary>
        /// Releases what the observer registered.
        /// </summary>
        void FinalizeViewModel();
    }
}
