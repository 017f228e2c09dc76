/*
 * Recomputes which results fill a jagged layout grid after results gain or lose availability.
 * GetLayoutResults drops results that went away and decides how many newly available table
 * groupings may join the traces. It blanks the freed slots with LayoutManager.EmptyResult, then
 * places the new results in the first empty slots along LayoutTraversalOrder. If nothing remains
 * and nothing new appears, it hands over to PresetLayoutStrategy.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Collections.Generic;
    using System.Linq;

    internal class DefaultLayoutStrategy : ILayoutStrategy
    {
        /// <summary>
        /// Order in which empty slots are filled: first the four positions whose indices are both 0
        /// or 1, then index 2 of the first dimension, then index 2 of the second, ending at (2, 2).
        /// </summary>
        private static readonly IList<(int, int)> LayoutTraversalOrder = new List<(int, int)>
        {
            (0, 0),
            (1, 0),
            (0, 1),
            (1, 1),
            (2, 0),
            (2, 1),
            (0, 2),
            (1, 2),
            (2, 2),
        };

        /// <summary>
        /// Each entry pairs a result with its new availability: true when it just appeared, false
        /// when it just went away.
        /// </summary>
        private readonly IList<(IResult result, bool availability)> changedResultAvailabilityPairList;

        private readonly IEnumerable<IMeasurement> enabledMeasurements;

        public DefaultLayoutStrategy(IList<(IResult result, bool availability)> changedResultAvailabilityPairList, IEnumerable<IMeasurement> enabledMeasurements)
        {
            this.changedResultAvailabilityPairList = changedResultAvailabilityPairList;
            this.enabledMeasurements = enabledMeasurements;
        }

        public bool ShouldRelayout =>
            this.changedResultAvailabilityPairList.Any();
        
        public IResult[][] GetLayoutResults(IResult[][] existingLayoutResults)
        {
            var traces = this.enabledMeasurements
                .SelectMany(measurement => measurement.DefaultVisibleTraces)
                .Where(trace => trace.Available);
            var resultsTablesGroupings = this.enabledMeasurements
                .SelectMany(measurement => measurement.ResultsTablesGroupings)
                .Where(resultsTablesGrouping => resultsTablesGrouping.Available);
            // Only results that are available now are candidates, drawn from the default visible
            // traces and table groupings of the enabled measurements.
            var possibleNewlyAdded = traces.Concat<IResult>(resultsTablesGroupings);

            var newlyRemovedResults = this.changedResultAvailabilityPairList
                .Where(changedResultsAvailabilityPair => !changedResultsAvailabilityPair.availability)
                .Select(changedResultsAvailabilityPair => changedResultsAvailabilityPair.result);

            // records which have just became available
            IEnumerable<IResult> recordsOfNewlyAvailableResults = possibleNewlyAdded.Intersect(this.changedResultAvailabilityPairList
                .Where(changedResultsAvailabilityPair => changedResultsAvailabilityPair.availability)
                .Select(changedResultsAvailabilityPair => changedResultsAvailabilityPair.result));
                
            // among the newly available results merge them back to layout of existing results in a view where 
            // there are at least 2 tables and in a way that does not replace exisitng visible results by results
            // which have just became available

            // we need copy of existing layout so that traversal of results is not affected
            // for e.g once we have removed a result, a result which came after the removed result
            // should come in place of removed result and every other available result should shift
            // to its left and come up front similarly
            var flatExistingLayoutResults = existingLayoutResults.SelectMany(x => x.Select(y => y)).Where(flatExistingLayoutResult => flatExistingLayoutResult != null).ToList();

            // removing results
            newlyRemovedResults
                .ForEach(newlyRemovedResult =>
                {
                    // Removal is by reference and takes out every copy, so the counts and the
                    // fallback check below only see results that stay.
                    flatExistingLayoutResults.RemoveAll(result => result == newlyRemovedResult);
                });
            
            // With an empty grid and nothing new to place there is nothing to merge, so a fresh
            // preset layout is built instead.
            if (!flatExistingLayoutResults.Any() && !recordsOfNewlyAvailableResults.Any())
            {
                return new PresetLayoutStrategy(this.enabledMeasurements).GetLayoutResults(existingLayoutResults);
            }

            var newlyAddedTraces = recordsOfNewlyAvailableResults.OfType<ITrace>();
            var tableToAddCount = this.CalculateCountOfTableToAdd(flatExistingLayoutResults, newlyAddedTraces);
            // Only as many new table groupings as CalculateCountOfTableToAdd allows are kept, in
            // enumeration order; the rest are not placed.
            var newlyAddedTables = recordsOfNewlyAvailableResults.OfType<IResultsTablesGrouping>().Take(tableToAddCount);
            // Traces come first so they claim the earliest empty slots before any table.
            var orderedMergedResults = newlyAddedTraces.Concat<IResult>(newlyAddedTables);
            // Each row is copied to a new array so the replacements below leave the caller's
            // existingLayoutResults unchanged.
            var finalLayoutResults = existingLayoutResults
                .Select(x => x.Select(y => y).ToArray())
                .ToArray();

            // replacing removed results with empty results
            newlyRemovedResults
                .ForEach(removedResult =>
                {
                    // Freed slots become EmptyResult, which the next step treats as the places
                    // where new results may go.
                    ReplaceAll(finalLayoutResults, removedResult, LayoutManager.EmptyResult);
                });

            orderedMergedResults
                .ForEach(newlyAddedResult =>
                {
                    // Each new result takes the first EmptyResult slot in traversal order; once no
                    // such slot is left, the remaining results are not placed.
                    Replace(finalLayoutResults, LayoutManager.EmptyResult, newlyAddedResult, LayoutTraversalOrder);
                });
          
            return finalLayoutResults;
        }

        private static void ReplaceAll(IResult[][] source, IResult oldElement, IResult newElement)
        {
            for (var i = 0; i < source.Length; i++)
            {
                for (var j = 0; j < source[i].Length; j++)
                {
                    if (source[i][j] == oldElement)
                    {
                        source[i][j] = newElement;
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first match, so one call fills at most one slot. Because source is indexed
        /// directly, each position visited before a match must exist in the grid.
        /// </summary>
        private static void Replace(IResult[][] source, IResult oldElement, IResult newElement, IEnumerable<(int firstIndex, int secondIndex)> traversalOrder)
        {
            foreach ((var firstIndex, var secondIndex) in traversalOrder)
            {
                if (source[firstIndex][secondIndex] == oldElement)
                {
                    source[firstIndex][secondIndex] = newElement;
                    return;
                }
            }
        }

        /// <summary>
        /// The target is MaxNumberOfTableLower when remaining plus new traces reach
        /// TraceThresholdForReducingTables, otherwise MaxNumberOfTablesUpper; the result is the
        /// shortfall and is never negative. For example, a target of 2 with 1 table left gives 1,
        /// and with 3 tables left gives 0.
        /// </summary>
        private int CalculateCountOfTableToAdd(List<IResult> layoutResultListAfterRemovingResults, IEnumerable<IResult> newlyAddedTraces)
        {
            var newTraceCount = newlyAddedTraces.Count();
            var remainingTraceCount = layoutResultListAfterRemovingResults.OfType<ITrace>().Count();
            var remainingTableCount = layoutResultListAfterRemovingResults.OfType<IResultsTablesGrouping>().Count();
            var requiredTableCount = remainingTraceCount + newTraceCount >= LayoutManager.TraceThresholdForReducingTables ? LayoutManager.MaxNumberOfTableLower : LayoutManager.MaxNumberOfTablesUpper;
            var tableToAddCount = 0;
            if (remainingTableCount < requiredTableCount)
            {
                tableToAddCount = requiredTableCount - remainingTableCount;
            }
            return tableToAddCount;
        }
    }
}
