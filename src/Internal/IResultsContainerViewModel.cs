using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model of a results container that exposes the result currently selected.
    /// </summary>
    internal interface IResultsContainerViewModel : IFinalizeViewModelObserver, IInstrumentAttributeObserver, IAttributeCollectionObserver
    {
        /// <summary>
        /// Gets the selected result associated with this results view model.
        /// </summary>
        IResult SelectedResult { get; }
    }
}
