/*
 * Places the traces and results tables of a set of measurements into a fixed MaxGridSize by
 * MaxGridSize grid of result containers. The constructor maps each result identifier to its result
 * and measurement and hands that map to every container. PerformLayout and PresetLayout pick a
 * strategy, read the grid's current contents and refresh which results became available or
 * unavailable. The strategy then proposes a new grid. The containers are rewritten only when the
 * strategy asks to relayout and its grid differs from the current one. Availability state persists
 * between calls, so each layout sees only the changes since the previous one.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments;
    using NationalInstruments.FeatureToggles;
    using NationalInstruments.InstrumentFramework;

    internal sealed class LayoutManager : ILayoutManager
    {
        public const int MaxNumberOfTablesUpper = 2;
        public const int MaxNumberOfTableLower = 1;
        public const int TraceThresholdForReducingTables = 3;
        public const int MaxGridSize = 3;

        public const string InvalidResultIdentifier = "";
        public static readonly IResult EmptyResult;

        private readonly IEnumerable<IMeasurement> _measurements;
        /// <summary>
        /// Last known availability of every result, all false at first, so the first refresh
        /// reports each available result of an enabled measurement as a change.
        /// </summary>
        private readonly IDictionary<IResult, bool> _allResultsAvailabilityPair;
        /// <summary>
        /// Cleared and refilled on each layout; the auto and default strategies hold a reference to
        /// this same list, so they see the changes recorded after they were constructed.
        /// </summary>
        private readonly IList<(IResult Result, bool IsAvailable)> _changedResultAvailabilityPairList;
        private readonly IDictionary<string, (IResult result, IMeasurement measurement)> _identifierAndMeasResultMapping;

        public LayoutManager(IEnumerable<IMeasurement> measurements)
        {
            LayoutSettings = new LayoutSettings();

            _measurements = measurements;
            _changedResultAvailabilityPairList = new List<(IResult result, bool resultAvailable)>();
            _allResultsAvailabilityPair = CreateResultAvailabilityDictionary(measurements);
            _identifierAndMeasResultMapping = new Dictionary<string, (IResult result, IMeasurement measurement)>();

            foreach (var measurement in _measurements)
            {
                foreach (var trace in measurement.Traces)
                {
                    // Dictionary.Add throws if two results, even across measurements, share an
                    // identifier.
                    _identifierAndMeasResultMapping.Add(trace.Identifier, (trace, measurement));
                }

                foreach (var resultsTable in measurement.ResultsTablesGroupings)
                {
                    _identifierAndMeasResultMapping.Add(resultsTable.Identifier, (resultsTable, measurement));
                }
            }

            ResultContainers = new IResultContainer[MaxGridSize][];
            for (var resultRowIndex = 0; resultRowIndex < ResultContainers.Length; resultRowIndex++)
            {
                ResultContainers[resultRowIndex] = new IResultContainer[MaxGridSize];
                // The grid is square, so the row count also bounds the columns.
                for (var resultColumnIndex = 0; resultColumnIndex < ResultContainers.Length; resultColumnIndex++)
                {
                    ResultContainers[resultRowIndex][resultColumnIndex] = new ResultContainer(_identifierAndMeasResultMapping);
                }
            }
        }

        public ILayoutSettings LayoutSettings { get; }

        public IResultContainer[][] ResultContainers { get; }

        private IEnumerable<IMeasurement> EnabledMeasurements => _measurements.Where(measurement => measurement.Enabled);

        public void PerformLayout()
        {
            var autoLayoutEnabled = LayoutSettings.AutoLayoutEnabled;
            // Auto layout sees only the availability changes recorded by the latest
            // UpdateResultsAvailability. Without the manual layout feature the default strategy
            // lays results out.
            PerformLayoutInternal(IFRFSigAnFeatureToggles.IsManualLayoutEnabled ? GetAutoOrManualStrategy(autoLayoutEnabled) : new DefaultLayoutStrategy(_changedResultAvailabilityPairList, EnabledMeasurements));
        }

        public void PresetLayout()
        {
            PerformLayoutInternal(new PresetLayoutStrategy(EnabledMeasurements));
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var synchronizedAttributes = new List<IAttribute>();

            synchronizedAttributes.AddRange(LayoutSettings.CollectSynchronizedAttributes());
            // Settings attributes come first, then each container's attributes in row-major order.
            synchronizedAttributes.AddRange(ResultContainers.SelectMany(resultContainerAttribute => resultContainerAttribute).SelectMany(resultContainerAttribute => resultContainerAttribute.CollectSynchronizedAttributes()));

            return synchronizedAttributes;
        }

        private static IDictionary<IResult, bool> CreateResultAvailabilityDictionary(IEnumerable<IMeasurement> measurements)
        {
            // ToDictionary throws if the same result object appears twice.
            return measurements.SelectMany(measurement => measurement.Traces.Concat<IResult>(measurement.ResultsTablesGroupings)).ToDictionary(result => result, _ => false);
        }

        private void PerformLayoutInternal(ILayoutStrategy layoutStrategy)
        {
            // The strategy starts from the grid as it currently stands, not from an empty grid.
            var layoutResults = GetExistingLayoutResults();
            if (!TryLayout(layoutStrategy, ref layoutResults))
            {
                return;
            }

            for (var resultRowIndex = 0; resultRowIndex < ResultContainers.Length; resultRowIndex++)
            {
                for (var resultColumnIndex = 0; resultColumnIndex < ResultContainers.Length; resultColumnIndex++)
                {
                    // An empty cell yields null here and so gets an empty index array below; a
                    // filled cell copies the current values of its result's index attributes.
                    var selectedItemIndices = layoutResults[resultRowIndex][resultColumnIndex]?.CreateIndexAttributes().Select(attribute => attribute.CurrentValue).ToArray();

                    // Cells with no result are marked with InvalidResultIdentifier.
                    ResultContainers[resultRowIndex][resultColumnIndex].ResultIdentifier.CurrentValue = layoutResults[resultRowIndex][resultColumnIndex]?.Identifier ?? InvalidResultIdentifier;
                    ResultContainers[resultRowIndex][resultColumnIndex].SelectedIndicesArrayAttribute.CurrentValue = selectedItemIndices ?? new int[] { };
                }
            }
        }

        private IResult[][] GetExistingLayoutResults()
        {
            // Each row keeps only the results of its valid containers, in order, and rows with
            // none are dropped so later rows move up; for example, if only row 1 holds results,
            // they become row 0 here.
            var results = ResultContainers
                .Select(resultContainerAttributeArray => resultContainerAttributeArray.Where(x => x.IsValid).Select(resultContainerAttribute => resultContainerAttribute.GetResult()).ToArray())
                .Where(x => x.Any())
                .ToArray() ?? new IResult[0][];

            var defaultResults = new[]
             {
                    results.Length > 0 ? results.ElementAt(0) : new IResult[MaxGridSize],
                    results.Length > 1 ? results.ElementAt(1) : new IResult[MaxGridSize],
                    results.Length > 2 ? results.ElementAt(2) : new IResult[MaxGridSize],
                };
            // Array.Resize pads short rows with nulls up to MaxGridSize, so every cell index used
            // later exists.
            Array.Resize(ref defaultResults[0], MaxGridSize);
            Array.Resize(ref defaultResults[1], MaxGridSize);
            Array.Resize(ref defaultResults[2], MaxGridSize);

            return defaultResults;
        }

        private bool TryLayout(ILayoutStrategy layoutStrategy, ref IResult[][] layoutResults)
        {
            // Availability must be refreshed before ShouldRelayout, since the auto and default
            // strategies read the shared change list.
            UpdateResultsAvailability();
            if (!layoutStrategy.ShouldRelayout)
            {
                return false;
            }

            var currentLayoutResults = layoutStrategy.GetLayoutResults(layoutResults);
            // An unchanged grid returns false so the containers and their attributes are not
            // rewritten.
            if (currentLayoutResults.IsSequenceEqual(layoutResults))
            {
                return false;
            }

            layoutResults = currentLayoutResults;
            return true;
        }

        private void UpdateResultsAvailability()
        {
            _changedResultAvailabilityPairList.Clear();
            foreach (var measurement in _measurements)
            {
                var results = measurement.Traces.Concat<IResult>(measurement.ResultsTablesGroupings);

                _changedResultAvailabilityPairList.AddRange(
                     results
                        .Select(result => (result, result.Available && measurement.Enabled))
                        .Where(resultAvailabilityPair => _allResultsAvailabilityPair[resultAvailabilityPair.Item1] != resultAvailabilityPair.Item2));
            }

            // The stored state is updated only after all measurements are scanned, so the
            // comparison above always uses the state from the previous layout.
            _changedResultAvailabilityPairList.ForEach(changedResultsAvailabilityPair => _allResultsAvailabilityPair[changedResultsAvailabilityPair.Result] = changedResultsAvailabilityPair.IsAvailable);
        }

        private ILayoutStrategy GetAutoOrManualStrategy(bool autoLayoutEnabled)
        {
            if (autoLayoutEnabled)
            {
                return new AutoLayoutStrategy(_changedResultAvailabilityPairList, EnabledMeasurements);
            }

            // Manual layout takes no availability changes.
            return new ManualLayoutStrategy();
        }
    }
}
