/*
 * Keeps the header's measurement and result pickers in step with the instrument. The constructor
 * seeds the selection from the result container without raising notifications or writing to
 * hardware. Picking a measurement rebuilds AvailableResults, whose setter chooses a result through
 * SelectAvailableResult. SelectedResult then writes the result identifier and queues a hardware
 * update that resets the selected indices. OnChangeAttributes works the other way, pulling the
 * container's current measurement and result back into the pickers when the identifier no longer
 * matches the selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultsContainerHeaderViewModel : BaseViewModel, IResultsContainerHeaderViewModel, IInstrumentAttributeObserver
    {
        private readonly IEnumerable<IMeasurement> _measurements;
        /// <summary>
        /// Returns the results other views already display; SelectAvailableResult uses it to prefer
        /// a replacement that nobody else shows.
        /// </summary>
        private readonly System.Func<IEnumerable<IResult>> _getInUseResults;
        private readonly IStringViewModelAttribute _resultIdentifierViewModelAttribute;
        private readonly IResultContainer _resultContainer;
        private ObservableCollection<IResult> _availableResults;
        private IMeasurement _selectedMeasurement;
        private IResult _selectedResult;
        private ObservableCollection<IMeasurement> _enabledMeasurements;
        private readonly IInstrumentViewModel _instrumentViewModel;

        public ResultsContainerHeaderViewModel(
            IInstrumentViewModel instrumentViewModel,
            IEnumerable<IMeasurement> measurements,
            System.Func<IEnumerable<IResult>> getInUseResults,
            IResultContainer resultContainer)
        {
            _instrumentViewModel = instrumentViewModel;

            // Wraps the container's result identifier; comparing it with SelectedResult.Identifier
            // tells whether the instrument and the header disagree.
            _resultIdentifierViewModelAttribute = resultContainer.ResultIdentifier.CreateStringViewModelAttribute(instrumentViewModel.Instrument);

            _resultContainer = resultContainer;
            _measurements = measurements;
            _getInUseResults = getInUseResults;

            // Only enabled measurements are offered, as a snapshot that OnChangeAttributes
            // rebuilds.
            EnabledMeasurements = measurements.Where(measurement => measurement.Enabled).ToObservable();
            // Sets backing fields directly, so construction raises no change notifications and
            // pushes nothing to hardware.
            UpdateDefaultResult(resultContainer.GetMeasurement(), resultContainer.GetResult());
        }

        public ObservableCollection<IMeasurement> EnabledMeasurements
        {
            get => _enabledMeasurements;
            private set
            {
                if (_enabledMeasurements != value)
                {
                    _enabledMeasurements = value;
                    NotifyPropertyChanged(nameof(EnabledMeasurements));
                }
            }
        }

        public IMeasurement SelectedMeasurement
        {
            get => _selectedMeasurement;
            set
            {
                // Null is ignored, so a binding that clears the selection never leaves the header
                // without a measurement. Any real change replaces AvailableResults, which in turn
                // chooses a SelectedResult.
                if (_selectedMeasurement != value && value != null)
                {
                    _selectedMeasurement = value;
                    NotifyPropertyChanged(nameof(SelectedMeasurement));

                    UpdateAvailableResults(_selectedMeasurement);
                }
            }
        }

        public IResult SelectedResult
        {
            get => _selectedResult;
            set
            {
                if (_selectedResult != value && value != null)
                {
                    _selectedResult = value;
                    NotifyPropertyChanged(nameof(SelectedResult));

                    // Written only when it differs, so reselecting the result the instrument
                    // already reports writes nothing.
                    if (_resultIdentifierViewModelAttribute.CurrentValue != _selectedResult.Identifier)
                    {
                        _resultIdentifierViewModelAttribute.CurrentValue = _selectedResult.Identifier;
                    }

                    // Indices come from freshly created index attributes for the new result, so
                    // indices chosen for the previous result are replaced by this result's
                    // defaults. The array is computed now and captured by the action, which the
                    // instrument applies through UpdateHardwareWithAction.
                    var defaultIndices = _selectedResult.CreateIndexAttributes().Select(indexAttribute => indexAttribute.CurrentValue).ToArray();
                    var setSelectedIndicesArrayAction = new UpdateAction(() => _resultContainer.SelectedIndicesArrayAttribute.CurrentValue = defaultIndices);
                    _instrumentViewModel.Instrument.UpdateHardwareWithAction(setSelectedIndicesArrayAction);
                }
            }
        }

        public ObservableCollection<IResult> AvailableResults
        {
            get => _availableResults;
            private set
            {
                if (_availableResults != value)
                {
                    _availableResults = value;
                    NotifyPropertyChanged(nameof(AvailableResults));

                    // Every new list reruns selection, so the selected result is kept when the new
                    // list still contains it and replaced otherwise.
                    SelectedResult = SelectAvailableResult();
                }
            }
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // A mismatch means the result changed outside this header. AvailableResults is
            // assigned before SelectedMeasurement, and SelectedResult is set last, so the
            // container's result wins over whatever the intermediate selection logic picked.
            if (_resultIdentifierViewModelAttribute.CurrentValue != SelectedResult.Identifier)
            {
                var instrumentMeasurement = _resultContainer.GetMeasurement();
                var instrumentResult = _resultContainer.GetResult();
                EnabledMeasurements = _measurements.Where(measurement => measurement.Enabled).ToObservable();
                AvailableResults = instrumentMeasurement.AvailableResults.ToObservable();
                SelectedMeasurement = instrumentMeasurement;
                SelectedResult = instrumentResult;
            }

            // Checked on every call, so enabling or disabling a measurement refreshes the list
            // even when the result is unchanged. The list is replaced only when its contents
            // differ.
            var enabledMeasurements = _measurements.Where(measurement => measurement.Enabled).ToObservable();
            if (!EnabledMeasurements.SequenceEqual(enabledMeasurements))
            {
                EnabledMeasurements = enabledMeasurements;
            }

            // When the measurement's result list has changed, a fresh list is built, which reruns
            // result selection.
            if (!AvailableResults.SequenceEqual(SelectedMeasurement.AvailableResults))
            {
                UpdateAvailableResults(SelectedMeasurement);
            }
        }

        private void UpdateAvailableResults(IMeasurement selectedMeasurement)
        {
            // Always a new instance, so the setter's reference check passes and selection always
            // reruns.
            AvailableResults = new ObservableCollection<IResult>(selectedMeasurement.AvailableResults);
        }

        private void UpdateDefaultResult(IMeasurement defaultMeasurement, IResult defaultResult)
        {
            _availableResults = defaultMeasurement.AvailableResults.ToObservable();
            _selectedMeasurement = defaultMeasurement;
            _selectedResult = defaultResult;
        }

        /// <summary>
        /// The current result is kept if still available; with no selection the first result is
        /// taken. Otherwise a same-kind result is preferred. For example, with a trace selected and
        /// the list [TableA, Trace1, Trace2] where Trace1 is in use, the method returns Trace2. If
        /// both traces are in use it returns Trace1, and with no trace at all it returns TableA.
        /// First throws on an empty list.
        /// </summary>
        private IResult SelectAvailableResult()
        {
            if (AvailableResults.Contains(SelectedResult))
            {
                return SelectedResult;
            }

            if (SelectedResult == null) // can happen during the initial construction of this view model
            {
                return AvailableResults.First();
            }

            // Except drops results in use elsewhere; it is evaluated lazily when FirstOrDefault
            // runs.
            var unusedAvailableResults = AvailableResults.Except(_getInUseResults());
            // The replacement must match the current result's kind: a trace for a trace, otherwise
            // a results table grouping.
            System.Func<IResult, bool> isCompatibleReplacement = SelectedResult is ITrace
                ? result => result is ITrace
                : result => result is IResultsTablesGrouping;
            return unusedAvailableResults.FirstOrDefault(isCompatibleReplacement)
                ?? _availableResults.FirstOrDefault(isCompatibleReplacement)
                ?? AvailableResults.First();
        }
    }
}
