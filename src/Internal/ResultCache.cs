/*
 * Builds a result's view model and its views once, from the container's current result,
 * measurement and index selection, so they can be pooled and reused. InitializeView re-points a
 * reused cache at another container's index selection, and Dispose finalizes only the view model.
 */
using System;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultCache : IDisposable
    {
        public ResultCache(IInstrumentViewModel instrumentViewModel, IResultContainer resultContainer)
        {
            // The container must name a valid result, since a null result makes the next call
            // throw NullReferenceException.
            Result = resultContainer.GetResult();
            ResultViewModel = Result.CreateResultViewModel(instrumentViewModel, resultContainer.GetMeasurement(),
                resultContainer.SelectedIndicesArrayAttribute);
            ResultView = ResultViewModel.CreateResultView();
            ResultsOptionsView = ResultViewModel.CreateResultsOptionsView();
            ResultIndexSelectorsView = new ResultsIndexSelectorsView(ResultViewModel);
        }

        public IResultViewModel ResultViewModel { get; }

        public IResult Result { get; }

        public UserControl ResultView { get; }

        public System.Collections.Generic.IEnumerable<UserControl> ResultsOptionsView { get; }

        public UserControl ResultIndexSelectorsView { get; }

        public void InitializeView(IResultContainer resultContainer)
        {
            ResultViewModel.InitializeView(resultContainer.SelectedIndicesArrayAttribute);
        }

        public void Dispose()
        {
            ResultViewModel.FinalizeViewModel();
        }
    }
}
