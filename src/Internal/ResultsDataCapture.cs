/*
 * Turns measurement results into tabular data items for capture. CollectDataItems puts scalar
 * results into untransposed tables behind a leading header item and array results into transposed
 * tables. Repeated attribute collections become column and row tables through the recursive
 * CollectResultsTables. Each cell comes from GetAttributeValue. Attributes that are not Viewable
 * are skipped throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultsDataCapture
    {
        private readonly IEnumerable<IMeasurementResults> _measurementResults;

        public ResultsDataCapture(IEnumerable<IMeasurementResults> measurementResults)
        {
            _measurementResults = measurementResults;
        }

        /// <summary>
        /// A null attribute gives a null row, which callers skip. Self-capturing attributes supply
        /// label, values and units. Others are read by reflection, so their type needs a public
        /// CurrentValue property with a non-null value.
        /// </summary>
        public static TabularDataItemRow GetAttributeValue(IDriverAttribute attribute)
        {
            if (attribute is null)
            {
                return null;
            }

            if (attribute is IAttributeDataCapture attributeDataCapture)
            {
                var dataItem = attributeDataCapture.CollectData();
                return new TabularDataItemRow(dataItem.Label, dataItem.Values, dataItem.Units);
            }

            var currentValueProperty = attribute.GetType().GetProperty("CurrentValue");
            // Invoke blocks the calling thread until the UI thread has read and formatted the
            // value.
            var attributeValueText = PlatformDispatcher.UIDispatcher.Dispatcher.Invoke(() => currentValueProperty.GetValue(attribute).ToString());
            return new TabularDataItemRow(attribute.Label, attributeValueText);
        }

        public ResultsDataCaptureItem CollectDataItems(IDataItem parent)
        {
            var tabularDataItems = new List<TabularDataItem> { new TabularDataItem(Resources.Strings.ScalarResultsHeader, false, parent) };
            // ToDictionary throws on duplicate keys, so group names must be unique across all
            // measurement results.
            var scalarResults = _measurementResults.SelectMany(x => x.ScalarResults).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            tabularDataItems.AddRange(CollectResults(scalarResults, false, parent));

            var arrayResult = _measurementResults.SelectMany(x => x.ArrayResults).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            var tabularArrayItems = CollectResults(arrayResult, true, parent);

            var resultTablesData = CollectRepeatedResults(parent).ToArray();

            return new ResultsDataCaptureItem(tabularDataItems, tabularArrayItems, resultTablesData);
        }

        private static IEnumerable<TabularDataItem> CollectResultsTables(
            IRepeatedAttributesCollection repeatedAttributesCollection,
            IDataItem parent,
            TabularDataItem columnTable,
            string ancestorGroupNamesHeader)
        {
            // tables gathers tables from deeper levels. subTables holds one shared column table
            // per nested position, so the nth nested collection of every row lands in the same
            // table.
            var tables = new List<TabularDataItem>();
            var subTables = new Dictionary<int, TabularDataItem>();

            for (int i = 0; i < repeatedAttributesCollection.Count; i++)
            {
                var tabularDataItemRows = new List<TabularDataItemRow>();

                // Builds a backslash path of ancestor groups: group "Carrier" at index 2 under
                // ancestor "Segment 0" gives "Segment 0\Carrier 2".
                var rowHeader = string.IsNullOrEmpty(ancestorGroupNamesHeader)
                    ? $"{repeatedAttributesCollection.GroupName} {i}"
                    : $@"{ancestorGroupNamesHeader}\{repeatedAttributesCollection.GroupName} {i}";

                var leafAttributes = repeatedAttributesCollection.CollectLeafNodeAttributesForIndex(i);

                foreach (var leafAttribute in leafAttributes)
                {
                    if (!leafAttribute.Viewable)
                    {
                        continue;
                    }

                    var value = GetAttributeValue(leafAttribute);
                    if (value != null)
                    {
                        tabularDataItemRows.Add(value);
                    }
                }

                if (leafAttributes.Any())
                {
                    // Top-level rows are headed by the bare index, such as "2". Nested rows use
                    // the full path, so rows from different ancestors stay distinct in the shared
                    // sub-table.
                    var rowHeaderIndex = string.IsNullOrEmpty(ancestorGroupNamesHeader) ? $"{i}" : rowHeader;
                    // All of the row's leaf values are flattened into one row of the column table.
                    columnTable.TabularData.Add(new TabularDataItemRow(
                        rowHeaderIndex,
                        tabularDataItemRows.SelectMany(x => x.RowValues).ToArray()));
#pragma warning disable SA1005 // False Warning: Single line comment should begin with a space
                    columnTable.ColumnHeaderWithUnit.Clear(); // in case of repeated columns with more than one row
#pragma warning restore SA1005

                    // Headers are rebuilt for each row, so the last row with leaf attributes sets
                    // them: the group name with an empty unit, then each leaf's label and unit.
                    var columnTableHeader = tabularDataItemRows.Select(x => Tuple.Create(x.RowHeader, x.Unit));
                    columnTable.ColumnHeaderWithUnit.Add(Tuple.Create(repeatedAttributesCollection.GroupName, string.Empty));
                    EnumerableHelper.AddRange(columnTable.ColumnHeaderWithUnit, columnTableHeader);
                }

                int nestedGroupIndex = 0;
                foreach (var nestedRepeatedAttributesCollection in repeatedAttributesCollection.GetRepeatedAttributeCollectionsForIndex(i))
                {
                    if (!subTables.TryGetValue(nestedGroupIndex, out TabularDataItem columnSubTable))
                    {
                        columnSubTable = new TabularDataItem(string.Empty, parent);
                        subTables[nestedGroupIndex] = columnSubTable;
                    }

                    // Recursion passes this row's path as the new ancestor header; deeper tables
                    // are appended before this level's sub-tables.
                    tables.AddRange(CollectResultsTables(nestedRepeatedAttributesCollection, parent, columnSubTable, rowHeader));
                    nestedGroupIndex++;
                }
            }

            tables.AddRange(subTables.Values);
            return tables;
        }

        private static IEnumerable<TabularDataItem> CollectResults(
            IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> results,
            bool transposeData,
            IDataItem parent)
        {
            var dataItems = new List<TabularDataItem>();

            foreach (var kvp in results)
            {
                // A group with no viewable attribute gets no table. A group whose viewable
                // attributes all yield null rows still gets an empty table.
                if (!kvp.Value.Any(attribute => attribute.Viewable))
                {
                    continue;
                }

                var dataItem = new TabularDataItem(kvp.Key, transposeData, parent);

                foreach (var attribute in kvp.Value)
                {
                    if (!attribute.Viewable)
                    {
                        continue;
                    }

                    var value = GetAttributeValue(attribute);
                    if (value != null)
                    {
                        dataItem.TabularData.Add(value);
                    }
                }

                dataItems.Add(dataItem);
            }

            return dataItems;
        }

        private IEnumerable<TabularDataItem> CollectRepeatedResults(IDataItem parent)
        {
            var combinedResultTable = new List<TabularDataItem>();

            // A null ResultCollections counts as empty.
            var resultTables = _measurementResults.SelectMany(x => x.ResultCollections ?? Enumerable.Empty<IRepeatedAttributesCollection>());

            foreach (var resultTable in resultTables)
            {
                var columnTable = new TabularDataItem(string.Empty, parent);
                // Fills columnTable in place and returns the nested tables.
                var rowTables = CollectResultsTables(resultTable, parent, columnTable, string.Empty);

                // Needed to avoid spurious headers being displayed
                if (columnTable.ColumnHeaderWithUnit.Any())
                {
                    combinedResultTable.Add(columnTable);
                }

                // Row tables follow their column table.
                combinedResultTable.AddRange(rowTables);
            }

            return combinedResultTable;
        }
    }
}
