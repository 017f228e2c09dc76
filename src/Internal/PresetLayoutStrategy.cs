/*
 * Builds a fresh preset grid of results from the enabled measurements. It takes their available
 * default traces and results-table groupings, caps how many of each are used, and lays them out
 * row by row into a 3×3 array. The grid shape comes from the total count. Cells that are not used
 * stay null.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PresetLayoutStrategy : ILayoutStrategy
    {
        public const int MaxNumberOfTraces = 8;
        private readonly IEnumerable<IMeasurement> _enabledMeasurements;

        public PresetLayoutStrategy(IEnumerable<IMeasurement> enabledMeasurements)
        {
            _enabledMeasurements = enabledMeasurements;
        }

        /// <summary>
        /// A relayout is always requested.
        /// </summary>
        public bool ShouldRelayout => true;

        /// <summary>
        /// Maps the total result count to (columns, rows). The caps in CalculateCountOfResultsToAdd
        /// keep the count between 0 and 9, so every reachable count has a key.
        /// </summary>
        private static readonly IDictionary<int, (int columns, int rows)> _gridColumnsAndRowsByResultCount = new Dictionary<int, (int columns, int rows)>
        {
            { 0, (0, 0) },
            { 1, (1, 1) },
            { 2, (1, 2) },
            { 3, (2, 2) },
            { 4, (2, 2) },
            { 5, (2, 3) },
            { 6, (2, 3) },
            { 7, (3, 3) },
            { 8, (3, 3) },
            { 9, (3, 3) }
        };


        public IResult[][] GetLayoutResults(IResult[][] existingLayoutResults)
        {
            var traces = _enabledMeasurements.SelectMany(measurement => measurement.DefaultVisibleTraces)
                .Where(trace => trace.Available);
            var resultsTablesGroupings = _enabledMeasurements
                .SelectMany(measurement => measurement.ResultsTablesGroupings)
                .Where(resultsTablesGrouping => resultsTablesGrouping.Available);
            var (tracesToAdd, tablesToAdd) = CalculateCountOfResultsToAdd(traces.Count(), resultsTablesGroupings.Count());
            var newResults = new List<IResult>();
            newResults.AddRange(traces.Take(tracesToAdd));
            var tables = resultsTablesGroupings.Take(tablesToAdd);
            // Tables that do not use the performant data grid are placed ahead of those that do,
            // so the latter fill the later cells.
            newResults.AddRange(tables.Where(x => !x.UsePerformantDataGridForArrayResults));
            newResults.AddRange(tables.Where(x => x.UsePerformantDataGridForArrayResults));

            var index = 0;
            // For example, 5 results map to 2 columns and 3 rows. Rows 0 and 1 are filled, row 2
            // gets only column 0, and the remaining cells stay null.
            var (gridColumnCount, gridRowCount) = _gridColumnsAndRowsByResultCount[newResults.Count];
            var gridItems = InitializeArrayWithMaxGridSize();
            for (int row = 0; row < gridRowCount; row++)
            {
                for (int column = 0; column < gridColumnCount; column++)
                {
                    if (index < newResults.Count)
                    {
                        gridItems[row][column] = newResults[index++];
                    }
                }
            }

            return gridItems;
        }

        /// <summary>
        /// Always 3×3, the largest shape in the table, whatever grid size is actually used.
        /// </summary>
        private static IResult[][] InitializeArrayWithMaxGridSize()
        {
            return new IResult[][]
            {
                new IResult[3],
                new IResult[3],
                new IResult[3]
            };
        }

        private (int tracesToAdd, int tablesToAdd) CalculateCountOfResultsToAdd(int numberOfTraces, int numberOfTables)
        {
            // For example, 10 traces and 3 tables become 8 traces and 1 table, giving 9 results
            // and a 3×3 grid. With 2 traces and 5 tables, up to 2 tables are kept, giving 4
            // results and a 2×2 grid.
            if (numberOfTraces > MaxNumberOfTraces)
                numberOfTraces = MaxNumberOfTraces;

            int maxNumberOfTables = 2;
            if (numberOfTraces >= 3)
                maxNumberOfTables = 1;

            if (numberOfTables > maxNumberOfTables)
                numberOfTables = maxNumberOfTables;
            return (numberOfTraces, numberOfTables);
        }
    }
}
