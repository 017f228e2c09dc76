/*
 * View model for one result that reacts to attribute, collection, finalize and index-selector
 * changes. It exposes its index selectors, creates the result view and its options views, and is
 * initialized with an array attribute of selected indices.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public interface IResultViewModel : IFinalizeViewModelObserver, IInstrumentAttributeObserver, IAttributeCollectionObserver, IIndexSelectorObserver
    {
        IEnumerable<IIndexSelectorViewModel> IndexSelectors { get; }

        UserControl CreateResultView();

        IEnumerable<UserControl> CreateResultsOptionsView();

        void InitializeView(IArrayAttribute<int> selectedIndicesArrayAttribute);
    }
}
