/*
 * Rebuilds a grid of results after some results become available or unavailable. GetLayoutResults
 * blanks the cells of removed results. It then places newly available default-visible traces, plus
 * a capped number of default-visible tables, into empty cells in a fixed order. It works on row
 * copies, so the caller's arrays are not written to. If nothing would remain, the preset layout is
 * built instead. After any removal it may compact rows and restore a trace or table, so a kind of
 * result does not vanish from the grid.
 */
using NationalInstruments.InstrumentFramework.RF;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Auto strategy that tries to choose a layout that minimizes element overlap, and maximizes space usage.
    /// </summary>
    internal sealed class AutoLayoutStrategy : ILayoutStrategy
    {
        /// <summary>
        /// Cell order as (row, column): the top-left 2x2 block fills first, then the third row,
        /// then the third column, ending at (2, 2). Any grid searched with this order needs at
        /// least 3 rows of at least 3 cells.
        /// </summary>
        private static readonly IList<(int, int)> _layoutTraversalOrder = new List<(int, int)>() { (0, 0), (1, 0), (0, 1), (1, 1), (2, 0), (2, 1), (0, 2), (1, 2), (2, 2) };
        /// <summary>
        /// Each pair holds a result whose availability changed and its new state: true means it
        /// became available, false means it was removed.
        /// </summary>
        private readonly IList<(IResult, bool)> _changedResultAvailabilityPairList;
        private readonly IEnumerable<IMeasurement> _enabledMeasurements;

        public AutoLayoutStrategy(IList<(IResult, bool)> changedResultAvailabilityPairList, IEnumerable<IMeasurement> enabledMeasurements)
        {
            _changedResultAvailabilityPairList = changedResultAvailabilityPairList;
            _enabledMeasurements = enabledMeasurements;
        }

        /// <inheritdoc />
        public bool ShouldRelayout => _changedResultAvailabilityPairList.Any();

        /// <inheritdoc />
        public IResult[][] GetLayoutResults(IResult[][] existingLayoutResults)
        {
            // Available default-visible traces and tables of every enabled measurement are the
            // only candidates for placement or for restoring a missing kind.
            IEnumerable<IResult> defaultVisibleTracesEnumerable = _enabledMeasurements
                .SelectMany(measurement => measurement.DefaultVisibleTraces)
                .Where(trace => trace.Available);
            IEnumerable<IResult> defaultVisibleTablesEnumerable = _enabledMeasurements
                .SelectMany(measurement => measurement.ResultsTablesGroupings)
                .Where(resultsTablesGrouping => resultsTablesGrouping.Available);
            var defaultVisibleResultsEnumerable = defaultVisibleTracesEnumerable.Concat(defaultVisibleTablesEnumerable);
            var newlyRemovedResults = _changedResultAvailabilityPairList
                .Where(changedResultsAvailabilityPair => !changedResultsAvailabilityPair.Item2)
                .Select(changedResultsAvailabilityPair => changedResultsAvailabilityPair.Item1);
            // Intersect keeps only results that both turned available and are default-visible,
            // without duplicates, in enabled-measurement order.
            var newlyAddedResults = defaultVisibleResultsEnumerable
                .Intersect(_changedResultAvailabilityPairList
                    .Where(changedResultsAvailabilityPair => changedResultsAvailabilityPair.Item2)
                    .Select(changedResultsAvailabilityPair => changedResultsAvailabilityPair.Item1)
                );
            // Non-null cells minus removed results approximate what stays on screen; this list is
            // used only for the empty check and the table count.
            var flatExistingLayoutResults = existingLayoutResults
                .SelectMany(x => x.Select(y => y))
                .Where(flatExistingLayoutResult => flatExistingLayoutResult != null)
                .ToList();
            newlyRemovedResults.ForEach(newlyRemovedResult =>
                flatExistingLayoutResults.RemoveAll(result => result == newlyRemovedResult));

            // With nothing left and nothing to add, an incremental update would give an empty
            // grid, so the preset layout is used.
            if (!flatExistingLayoutResults.Any() && !newlyAddedResults.Any())
            {
                return new PresetLayoutStrategy(_enabledMeasurements).GetLayoutResults(existingLayoutResults);
            }

            var defaultVisibleTraces = newlyAddedResults.OfType<ITrace>();
            var tableCountToAdd = CalculateCountOfTableToAdd(flatExistingLayoutResults, defaultVisibleTraces);
            // Every new trace is kept, but tables are cut to the computed count; a count of 0
            // leaves all new tables out.
            var defaultVisibleTables = newlyAddedResults.OfType<IResultsTablesGrouping>().Take(tableCountToAdd);
            newlyAddedResults = defaultVisibleTraces.Concat<IResult>(defaultVisibleTables);

            // Copies each row so the edits below leave the caller's arrays untouched; the result
            // objects themselves are shared.
            var orderedLayoutResults = existingLayoutResults
                .Select(x => x.ToArray())
                .ToArray();

            // Removals run first so the freed cells can take added results. An added result with
            // no EmptyResult cell left is silently dropped.
            newlyRemovedResults.ForEach(removedResult => ReplaceAll(orderedLayoutResults, removedResult, LayoutManager.EmptyResult));
            newlyAddedResults.ForEach(newlyAddedResult => Replace(orderedLayoutResults, LayoutManager.EmptyResult, newlyAddedResult, _layoutTraversalOrder));

            // Only a removal can leave a kind of result missing, so coercion is skipped when
            // results were only added.
            if (newlyRemovedResults.Any())
            {
                return CoerceLayoutToIncludeAllResultTypes(orderedLayoutResults, defaultVisibleTablesEnumerable, defaultVisibleTracesEnumerable);
            }

            return orderedLayoutResults;
        }

        /// <summary>
        /// Changes every matching cell, unlike Replace, so a result shown in several cells is
        /// cleared from all of them.
        /// </summary>
        private static void ReplaceAll(IResult[][] source, IResult oldElement, IResult newElement)
        {
            for (int i = 0; i < source.Length; i++)
            {
                for (int j = 0; j < source[i].Length; j++)
                {
                    if (source[i][j] == oldElement)
                    {
                        source[i][j] = newElement;
                    }
                }
            }
        }

        /// <summary>
        /// Writes newElement into the first cell, in traversal order, that is reference-equal to
        /// oldElement, then stops; if no cell matches, the grid is unchanged.
        /// </summary>
        private static void Replace(
            IResult[][] source,
            IResult oldElement,
            IResult newElement,
            IEnumerable<(int, int)> traversalOrder)
        {
            foreach (var (i, j) in traversalOrder)
            {
                if (source[i][j] != oldElement)
                {
                    continue;
                }

                source[i][j] = newElement;
                break;
            }
        }

        /// <summary>
        /// The target is the lower table limit once existing plus new traces reach the threshold,
        /// else the upper limit; tables already kept are subtracted, never going below zero. For
        /// example, with a target of 2 and one table kept, 1 is added; with 3 kept, 0.
        /// </summary>
        private int CalculateCountOfTableToAdd(List<IResult> layoutResultListAfterRemovingResults, IEnumerable<IResult> newlyAddedTraces)
        {
            var countOfNewlyAddedTraces = newlyAddedTraces.Count();
            var countOfExistingTraces = layoutResultListAfterRemovingResults.OfType<ITrace>().Count();
            var countOfExistingTables = layoutResultListAfterRemovingResults.OfType<IResultsTablesGrouping>().Count();

            // Create equal sections for traces if we are adding a lot.
            var minOfTables = countOfExistingTraces + countOfNewlyAddedTraces >= LayoutManager.TraceThresholdForReducingTables ? LayoutManager.MaxNumberOfTableLower : LayoutManager.MaxNumberOfTablesUpper;
            var countOfTableToAdd = 0;
            if (countOfExistingTables < minOfTables)
            {
                countOfTableToAdd = minOfTables - countOfExistingTables;
            }

            return countOfTableToAdd;
        }

        // Avoid empty layout, when one of the traces or tables is removed, try to make an empty slot visible
        private static IResult[][] CoerceLayoutToIncludeAllResultTypes(
            IResult[][] orderedLayoutResults,
            IEnumerable<IResult> defaultVisibleTables,
            IEnumerable<IResult> defaultVisibleTraces)
        {
            // Only one kind is restored per call. A missing trace is checked first; a missing
            // table is handled only when traces are present or none are default-visible.
            var anyTracesInLayout = orderedLayoutResults
                .SelectMany(x => x)
                .OfType<ITrace>()
                .Any();

            var anyTablesInLayout = orderedLayoutResults
                .SelectMany(x => x)
                .OfType<IResultsTablesGrouping>()
                .Any();

            if (!anyTracesInLayout && defaultVisibleTraces.Any())
            {
                // Rows are compacted first, then the first default-visible trace goes into the
                // first EmptyResult cell in traversal order.
                var traceLayoutResults = ShiftEmptyResultsToRowEnd(orderedLayoutResults);
                Replace(traceLayoutResults, LayoutManager.EmptyResult, defaultVisibleTraces.First(), _layoutTraversalOrder);
                return traceLayoutResults;
            }
            else if (!anyTablesInLayout && defaultVisibleTables.Any())
            {
                var tableLayoutResults = ShiftEmptyResultsToRowEnd(orderedLayoutResults);
                Replace(tableLayoutResults, LayoutManager.EmptyResult, defaultVisibleTables.First(), _layoutTraversalOrder);
                return tableLayoutResults;
            }

            return orderedLayoutResults;
        }

        /// <summary>
        /// Builds a new square grid of side MaxGridSize. Each row keeps its non-EmptyResult cells
        /// in order, packed left, with the rest left null; for example, [A, Empty, B] becomes [A,
        /// B, null]. The input must be at least MaxGridSize in both dimensions.
        /// </summary>
        private static IResult[][] ShiftEmptyResultsToRowEnd(IResult[][] orderedLayoutResults)
        {
            var emptyResultShiftedLayout = new IResult[LayoutManager.MaxGridSize][];
            var columnIndex = 0;
            for (int i = 0; i < LayoutManager.MaxGridSize; i++)
            {
                emptyResultShiftedLayout[i] = new IResult[LayoutManager.MaxGridSize];
                for (int j = 0; j < LayoutManager.MaxGridSize; j++)
                {
                    if (orderedLayoutResults[i][j] != LayoutManager.EmptyResult)
                    {
                        emptyResultShiftedLayout[i][columnIndex] = orderedLayoutResults[i][j];
                        columnIndex++;
                    }
                }
                // Resets the write position so each row packs from its own first column.
                columnIndex = 0;
            }

            return emptyResultShiftedLayout;
        }
    }
}
