/*
 * Coordinates one results container pane. The header view model and view are built once. On
 * construction and on every instrument attribute change, the pooled ResultCache for the container
 * is fetched and its result view, index selectors and option views are taken. The header list is
 * then rebuilt from these. Attribute changes are forwarded to the header view model and the
 * current result view model after that refresh. The cache goes back to the pool through MarkUnused
 * when the selected result changes and when the view model is finalized.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultsContainerViewModel : BaseViewModel, IResultsContainerViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver, IAttributeCollectionObserver
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IResultCachePoolManager _resultCachePoolManager;
        /// <summary>
        /// The header view model, kept through its observer interface so OnChangeAttributes can
        /// forward to it.
        /// </summary>
        private readonly IInstrumentAttributeObserver _instrumentAttributeObserver;
        private readonly UserControl _resultsContainerHeaderView;
        private readonly IResultContainer _resultContainer;
        private ObservableCollection<UserControl> _selectedResultContainerHeaders;
        private UserControl _selectedResultView;
        private UserControl _selectedResultIndexSelectorsView;
        private IEnumerable<UserControl> _selectedResultsOptionsView;
        private IResultViewModel _selectedResultViewModel;
        private ResultCache _resultCache;
        private IResult _selectedResult;

        public ResultsContainerViewModel(
            IInstrumentViewModel instrumentViewModel,
            IEnumerable<IMeasurement> measurements,
            IResultContainer resultContainer,
            IResultCachePoolManager resultCachePoolManager)
        {
            _instrumentViewModel = instrumentViewModel;
            _resultCachePoolManager = resultCachePoolManager;
            _resultContainer = resultContainer;

            var resultsContainerHeaderViewModel = new ResultsContainerHeaderViewModel(
                instrumentViewModel,
                measurements,
                resultCachePoolManager.GetInUseResults,
                resultContainer);

            _resultsContainerHeaderView = new ResultsContainerHeaderView(resultsContainerHeaderViewModel);
            _instrumentAttributeObserver = resultsContainerHeaderViewModel;
            // Replaced by UpdateResultsContainer on the next line.
            _selectedResultContainerHeaders = new ObservableCollection<UserControl>();
            UpdateResultsContainer(resultContainer.GetMeasurement(), resultContainer.GetResult());
        }

        public UserControl SelectedResultView
        {
            get => _selectedResultView;
            private set
            {
                if (_selectedResultView != value)
                {
                    _selectedResultView = value;
                    NotifyPropertyChanged(nameof(SelectedResultView));
                }
            }
        }

        public ObservableCollection<UserControl> SelectedResultContainerHeaders
        {
            get => _selectedResultContainerHeaders;

            private set
            {
                if (value != _selectedResultContainerHeaders)
                {
                    _selectedResultContainerHeaders = value;
                    NotifyPropertyChanged(nameof(SelectedResultContainerHeaders));
                }
            }
        }

        public IResult SelectedResult
        {
            get => _selectedResult;

            private set
            {
                if (_selectedResult != value)
                {
                    // Releases the previous result's cache before a new one is fetched; on the
                    // first call _resultCache is still null and that null is passed.
                    _resultCachePoolManager.MarkUnused(_resultCache);
                    _selectedResult = value;
                }
            }
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // The refresh runs first, so the result view model forwarded to below belongs to the
            // current result.
            UpdateResultsContainer(_resultContainer.GetMeasurement(), _resultContainer.GetResult());
            _instrumentAttributeObserver.OnChangeAttributes(instrument, attributes);
            _selectedResultViewModel.OnChangeAttributes(instrument, attributes);
        }

        public void OnAttributeCollectionResize()
        {
            // Forwarded only when the result view model observes resizes, the container is valid
            // and its identifier matches the displayed result. This way a resize for a result not
            // yet refreshed does not reach the old view model.
            if (_selectedResultViewModel is IAttributeCollectionObserver attributeCollectionObserver && _resultContainer.IsValid
                && _resultContainer.ResultIdentifier.CurrentValue == SelectedResult.Identifier)
            {
                attributeCollectionObserver.OnAttributeCollectionResize();
            }
        }

        public void FinalizeViewModel()
        {
            _resultCachePoolManager.MarkUnused(_resultCache);
        }

        private void UpdateResultsContainer(IMeasurement selectedMeasurement, IResult selectedResult)
        {
            // An equal result needs no pool work, and the cache and views stay as they are.
            if (SelectedResult != null && SelectedResult.Equals(selectedResult))
            {
                return;
            }

            SelectedResult = selectedResult;

            // The lambda builds a new ResultCache from the instrument view model and container;
            // whether it runs is up to the pool.
            _resultCache = _resultCachePoolManager.GetFromPool(_resultContainer, () => new ResultCache(_instrumentViewModel, _resultContainer));

            _selectedResultViewModel = _resultCache.ResultViewModel;
            SelectedResultView = _resultCache.ResultView;
            _selectedResultsOptionsView = _resultCache.ResultsOptionsView;
            _selectedResultIndexSelectorsView = _resultCache.ResultIndexSelectorsView;
            SelectedResultContainerHeaders = UpdateSelectedResultContainerHeaders();
        }

        private ObservableCollection<UserControl> UpdateSelectedResultContainerHeaders()
        {
            // Fixed order: header first, index selectors second, then every option view.
            var containerHeaders = new List<UserControl> { _resultsContainerHeaderView, _selectedResultIndexSelectorsView };
            containerHeaders.AddRange(_selectedResultsOptionsView);
            return new ObservableCollection<UserControl>(containerHeaders);
        }
    }
}
