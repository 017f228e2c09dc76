/*
 * Builds the results graph panel as columns of result container view models, taken from the valid
 * slots in the mode's layout manager. The layout is rebuilt only when the set of valid slot
 * positions changes. Each rebuild finalizes the old children, marks the shared result cache pool
 * unused and creates new children that all share that pool. Attribute change and resize
 * notifications are passed on to the current children. FinalizeViewModel finalizes the children
 * and then disposes the pool, so nothing should be called after it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class GraphPanelViewModel : BaseViewModel, IInstrumentAttributeObserver, IFinalizeViewModelObserver, IAttributeCollectionObserver
    {
        readonly IInstrumentViewModel _instrumentViewModel;

        /// <summary>
        /// Holds the current child view models. After a layout update it is a SelectMany over
        /// materialized lists, so enumerating it again returns the same objects rather than
        /// creating new ones.
        /// </summary>
        IEnumerable<IResultsContainerViewModel> _resultsContainerViewModelList;
        readonly IResultCachePoolManager _resultCachePoolManager;
        readonly IMode _mode;

        private ObservableCollection<ObservableCollection<IResultsContainerViewModel>> _layout;
        /// <summary>
        /// Encoded positions of the valid slots from the last layout; ShouldRelayout compares
        /// against this, and it starts empty.
        /// </summary>
        private IEnumerable<int> _inUsePlacementIndices = new List<int>();

        public GraphPanelViewModel(IInstrumentViewModel instrumentViewModel, IMode mode)
        {
            _instrumentViewModel = instrumentViewModel;
            _resultsContainerViewModelList = new List<IResultsContainerViewModel>();
            _mode = mode;
            // The pool must exist before UpdateLayout, because each new child view model is given
            // it.
            _resultCachePoolManager = new ResultCachePoolManager();

            // On the first call there are no old children, so finalizing them does nothing.
            UpdateLayout();
        }
        
        public ObservableCollection<ObservableCollection<IResultsContainerViewModel>> Layout
        {
            get { return _layout; }
            private set
            {
                _layout = value;
                NotifyPropertyChanged(nameof(Layout));
            }
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // The relayout runs first, so newly created children also receive this change.
            if (ShouldRelayout())
            {
                UpdateLayout();
            }

            foreach (var value in _resultsContainerViewModelList)
            {
                value.OnChangeAttributes(instrument, attributes);
            }
        }

        public void OnAttributeCollectionResize()
        {
            foreach (var resultsContainerViewModel in _resultsContainerViewModelList)
            {
                resultsContainerViewModel.OnAttributeCollectionResize();
            }
        }

        public void FinalizeViewModel()
        {
            // Children are finalized before the pool they use is disposed.
            FinalizeChildrenViewModels();
            _resultCachePoolManager.Dispose();
        }

        private static IEnumerable<int> GetInUsePlacementIndices(IResultContainer[][] resultContainers)
        {
            var result = new List<int>();
            
            for (int column=0; column < resultContainers.Length; column++)
            {
                for (int row=0; row < resultContainers[column].Length; row++)
                {
                    if (resultContainers[column][row].IsValid)
                    {
                        // Column-major encoding: column 1, row 2 gives MaxGridSize + 2, so each
                        // slot gets its own number as long as rows stay below MaxGridSize.
                        result.Add(column * LayoutManager.MaxGridSize + row);  // a view can be in 1 of 9 (0-8) placements (3 columns x 3 rows)
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Update the layout of the displayed results.
        /// </summary>
        private void UpdateLayout()
        {
            // Finalize the old views, if any exist
            FinalizeChildrenViewModels();

            // The pool is marked unused before the new children are built with it.
            _resultCachePoolManager.MarkAllUnused();

            // The indices are recorded during the same rebuild, so the next ShouldRelayout
            // compares against this layout.
            _inUsePlacementIndices = GetInUsePlacementIndices(_mode.LayoutManager.ResultContainers);

            var viewModelLayout = ConvertResultsToResultsContainerViewModel(_mode.LayoutManager.ResultContainers);

            // Both the inner and outer lists become observable collections, and the Layout setter
            // raises PropertyChanged.
            Layout = viewModelLayout
                .Select(column => column.ToObservable()).ToObservable();

            _resultsContainerViewModelList = viewModelLayout.SelectMany(column => column);
        }

        private bool ShouldRelayout()
        {
            var updatedInUsePlacementIndices = GetInUsePlacementIndices(_mode.LayoutManager.ResultContainers);

            // Both sequences come from the same column-then-row scan, so order is stable. Only a
            // change in which slots are valid triggers a rebuild, not a change of content inside a
            // slot.
            return _inUsePlacementIndices.SequenceEqual(updatedInUsePlacementIndices) == false;
        }

        private IList<IList<IResultsContainerViewModel>> ConvertResultsToResultsContainerViewModel(IResultContainer[][] resultContainers)
        {
            var result = new List<IList<IResultsContainerViewModel>>();

            for (var column = 0; column < resultContainers.Length; column++)
            {
                result.Add(new List<IResultsContainerViewModel>());

                for (var row = 0; row < resultContainers[column].Length; row++)
                {
                    var resultContainer = resultContainers[column][row];
                    // Invalid slots are skipped, so a column's list is compacted and loses the
                    // original row positions.
                    if (!resultContainer.IsValid) continue;
                    var viewModel = new ResultsContainerViewModel(_instrumentViewModel,
                        _mode.Measurements,
                        resultContainer,
                        _resultCachePoolManager);
                    result[column].Add(viewModel);
                }
            }

            // Empty columns are dropped: if only columns 0 and 2 have valid slots, Layout has two
            // columns.
            return result.Where(x => x.Any()).ToList();
        }
        
        /// <summary>
        /// This is called both before each rebuild and from FinalizeViewModel.
        /// </summary>
        private void FinalizeChildrenViewModels()
        {
            // clean-up views
            foreach (var resultsContainerViewModel in _resultsContainerViewModelList)
            {
                resultsContainerViewModel.FinalizeViewModel();
            }
        }
    }
}
