using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Builds WPF controls for one results group and appends them to the given panel in the order
    /// heading, then table.
    /// </summary>
    internal static class ResultsTableContentPopulator
    {
        /// <summary>
        /// Styles are read once from the shared resource dictionary; a missing key fails when the
        /// type is first used.
        /// </summary>
        private static readonly ResourceDictionary _rFSigAnResourceDictionary = RFSigAnResources.GetReference();
        private static readonly Style _resultTableHeaderLabelStyle = (Style)_rFSigAnResourceDictionary["ResultTableHeaderLabelStyle"];
        private static readonly Style _resultsTableDataGridRowStyle = (Style)_rFSigAnResourceDictionary["ResultsTableDataGridRowStyle"];
        private static readonly Style _resultsTableDataGridStyle = (Style)_rFSigAnResourceDictionary["ResultsTableDataGridStyle"];

        public static void Populate(IEnumerable<ResultsTableRowData> rowData, Panel resultsViewPanel, string groupName)
        {
            // The heading is added before the grid so it sits above the table in the panel's child
            // order.
            AddLabelTextBlock(resultsViewPanel, groupName);

            var transposedRowData = TransposeResultTableData(rowData);

            PopulateResultsTableContent(resultsViewPanel, transposedRowData);
        }

        public static void Populate(IEnumerable<IArrayViewModelAttribute> arrayViewModelAttributes, Panel resultsViewPanel, string groupName, ICollection<IViewModelAttributeActionList> additionalActionLists, bool usePerformantDataGrid)
        {
            // Both branches add exactly one grid control to the panel; only the view model and
            // grid type differ.
            if (usePerformantDataGrid)
            {
                var viewModel = new ArrayResultsPerformantDataGridViewModel(groupName, arrayViewModelAttributes, additionalActionLists);
                resultsViewPanel.Children.Add(new ArrayResultsPerformantDataGrid(viewModel));
            }
            else
            {
                var viewModel = new ArrayResultsViewModel(groupName, arrayViewModelAttributes, additionalActionLists);
                resultsViewPanel.Children.Add(new ArrayResultsDataGrid(viewModel));
            }
        }

        // Results table data is generated per-attribute. This data needs to be transposed into table rows in order to be 
        // shown in the results view. This method represents each result table row by ResultsTableRowData, where ResultTableRowData is 
        // a collection of IResultsTableViewModelAttribute.
        //
        // Example:
        //
        // Results table data: ResultsTableRowData[]
        // 
        //  [ AttributeA, AttributeB, AttributeC ]  => ResultsTableRowData
        //  [ ValueA,     ValueB,     ValueC]       => ResultsTableRowData
        //
        // Transposed results table data: ResultsTableRowData[]
        //
        //  [ AttributeA, ValueA ]  => ResultTableRowData
        //  [ AttributeB, ValueB ]  => ResultTableRowData
        //  [ AttributeC, ValueC ]  => ResultTableRowData
        // 
        private static IEnumerable<ResultsTableRowData> TransposeResultTableData(IEnumerable<IResultsTableRowData> resultsTableData)
        {
            var transposedResultsTableData = new List<ResultsTableRowData>();

            try
            {
                // The first row fixes the column count; a later row with fewer attributes makes
                // ElementAt throw, and an empty input makes First throw.
                var attributeColumns = resultsTableData.First().RowAttributes
                    .Select((attribute, i) => resultsTableData.Select(row => row.RowAttributes.ElementAt(i)));

                // Each outer item is one attribute position across all rows, so 2 rows of 3
                // attributes become 3 rows of 2.
                foreach (var attributeColumn in attributeColumns)
                {
                    var transposedRow = new ResultsTableRowData();

                    foreach (var attribute in attributeColumn)
                    {
                        transposedRow.Add(attribute);
                    }
                    transposedResultsTableData.Add(transposedRow);
                }
                 
                return transposedResultsTableData;
            }
            catch (Exception)
            {
                // On any failure the rows built so far are returned, so a ragged or empty input
                // yields a partial or empty table rather than an exception.
                return transposedResultsTableData;
            }
        }

        private static void PopulateResultsTableContent(Panel resultsViewPanel, IEnumerable<ResultsTableRowData> rowData)
        {
            // results are initiated as empty list of attributes,
            // avoid exception if results data is not initialized properly.
            if (rowData.Any() && rowData.First().RowAttributes.Any())
            {
                var dataGrid = new DynamicDataGrid()
                {
                    Style = _resultsTableDataGridStyle,
                    RowStyle = _resultsTableDataGridRowStyle,

                    ColumnHeaders = rowData.FirstOrDefault().RowAttributes,
                    ItemsSource = new ObservableCollection<ResultsTableRowData>(rowData)
                };

                resultsViewPanel.Children.Add(dataGrid);
            }
        }

        private static void AddLabelTextBlock(Panel resultsViewPanel, string labelText)
        {
            // Only an exactly empty name skips the heading; a null name throws here.
            if (labelText.Equals(string.Empty))
            {
                return; // if there is no measurement results group headings are not shown.
            }

            var label = new TextBlock()
            {
                Style = _resultTableHeaderLabelStyle,
                Text = labelText
            };

            resultsViewPanel.Children.Add(label);
        }
    }
}
