using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.Restricted;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using SortDescription = NationalInstruments.Controls.Tables.Model.SortDescription;

    /// <summary>
    /// Implementation of IUITableProvider.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Shutdown will clean up.")]
    internal sealed class TableDataSource : ContentDataSource, IFinalizeViewModelObserver
    {
        public TableDataSource() : base()
        {
            ColumnManager = new TableColumnManager();
            TableRowsByTableRowViewModel = new Dictionary<ITableRowViewModel, TableRowContent>();
        }

        /// <summary>
        /// Gets the column manager.
        /// </summary>
        /// <value>The column manager.</value>
        internal TableColumnManager ColumnManager { get; private set; }

        /// <summary>
        /// Gets the instrument view model.
        /// </summary>
        /// <value>The instrument view model.</value>
        internal IInstrumentViewModel InstrumentViewModel { get; private set; }

        /// <summary>
        /// Gets the table rows.
        /// </summary>
        /// <value>The table rows.</value>
        internal ObservableCollection<ITableRowViewModel> TableRows { get; private set; }

        /// <summary>
        /// Gets the table rows by table row view model.
        /// </summary>
        /// <value>The table rows by table row view model.</value>
        internal IDictionary<ITableRowViewModel, TableRowContent> TableRowsByTableRowViewModel { get; private set; }

        /// <summary>
        /// Finalizes the view model by disassociating it from the model.
        /// </summary>
        public void FinalizeViewModel() => WeakEventManager<ObservableCollection<ITableRowViewModel>, NotifyCollectionChangedEventArgs>.RemoveHandler(TableRows, "CollectionChanged", OnTableRowsCollectionChanged);

        /// <summary>
        /// Sets the value creating a logging transaction.
        /// </summary>
        /// <param name="rowRanges">The row range.</param>
        /// <param name="column">The column.</param>
        /// <param name="value">The value.</param>
        /// <returns>An enumerable of indexes modified.</returns>
        public override IEnumerable<int> SetValue(IEnumerable<DataRowRange> rowRanges, IDataColumn column, object value)
        {
            // The lock wraps the whole multi-row edit, so the instrument sees one batched update.
            // The lock is released even if base.SetValue throws.
            using var _ = new InstrumentUpdateLock(InstrumentViewModel.Instrument);
            return base.SetValue(rowRanges, column, value);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        /// <param name="tableRows">The table rows.</param>
        internal void Init(IInstrumentViewModel instrumentViewModel, ObservableCollection<ITableRowViewModel> tableRows)
        {
            InstrumentViewModel = instrumentViewModel;
            TableRows = tableRows;

            foreach (var row in tableRows)
            {
                AddRow(row);
            }

            // Extra work in the UI to add all just for visibility. Ideally the UI could just look at the
            // view model when a column is made visible.
            var allColumns = ColumnManager.ColumnsToDisplay;
            // Columns are only created as rows are added, so this snapshot must be taken after the
            // loop.
            AllColumns.AddItems(allColumns);

            // Ensure that there is a GroupByColumn, should a read commands complete
            if (ActiveRows.Count > 0)
            {
                // Grouping follows the first row's group-by attribute. Other rows are assumed to
                // agree with it.
                var groupByAttribute = ((TableRowContent)ActiveRows.First()).GroupByAttribute;
                if (groupByAttribute is object)
                {
                    string groupByAttributeString = groupByAttribute.ColumnGroupingName;
                    GroupByAttributeName(groupByAttributeString);
                }
            }

            WeakEventManager<ObservableCollection<ITableRowViewModel>, NotifyCollectionChangedEventArgs>.AddHandler(TableRows, "CollectionChanged", OnTableRowsCollectionChanged);
        }

        /// <summary>
        /// Groups the results by attribute name.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        internal void GroupByAttributeName(string attributeName)
        {
            // The attribute's column must already exist, or a null descriptor reaches
            // SortDescription.
            var columnDescriptor = ColumnManager.GetColumnDescriptor(attributeName)!;
            GroupSortDescription = new SortDescription(columnDescriptor, ListSortDirection.Ascending);
            // GroupBy is enumerated right away so the grouping is applied now and not deferred.
            _ = GroupBy(GroupSortDescription).ToArray();
        }

        /// <summary>
        /// Adds the row.
        /// </summary>
        /// <param name="instrumentRowViewModel">The instrument row view model.</param>
        /// <returns>An content row for the view model.</returns>
        internal TableRowContent AddRow(ITableRowViewModel instrumentRowViewModel)
        {
            var row = new TableRowContent(instrumentRowViewModel, this);
            // Adding the same view model twice throws, because the map must stay one-to-one with
            // the rows.
            TableRowsByTableRowViewModel.Add(instrumentRowViewModel, row);
            Add(row);
            return row;
        }

        /// <summary>
        /// Removes the row.
        /// </summary>
        /// <param name="instrumentRowViewModel">The instrument row view model.</param>
        /// <returns>The content row for the view model.</returns>
        internal TableRowContent RemoveRow(ITableRowViewModel instrumentRowViewModel)
        {
            // Throws KeyNotFoundException if the view model was never added.
            var row = TableRowsByTableRowViewModel[instrumentRowViewModel];
            _ = TableRowsByTableRowViewModel.Remove(instrumentRowViewModel);
            int index = this.IndexOf<IRowContent>(row);
            RemoveItemAt(index);
            return row;
        }

        /// <summary>
        /// Resets the row content.
        /// </summary>
        /// <param name="row">The row.</param>
        internal void ResetRowContent(TableRowContent row)
        {
            // New columns are only registered when the reset returns unknown ones.
            var unknownColumns = row.ResetTableRowContent().ToList();
            if (unknownColumns.IsEmpty())
            {
                return;
            }

            AddNewColumnsAndNotify(row.Values.Keys.ToHashSet());
        }

        /// <summary>
        /// Called when there is a change to the table rows in the view model (InstrumentRowViewModels).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnTableRowsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // add new rows
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ITableRowViewModel item in e.NewItems!)
                {
                    var row = AddRow(item);
                    // Each added row may bring new grouping names, so columns are checked for
                    // every row.
                    AddNewColumnsAndNotify(row.Values.Keys.ToHashSet());
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // remove rows
                foreach (ITableRowViewModel item in e.OldItems!)
                {
                    _ = RemoveRow(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // replace rows, only used by new instrument operation, rows should be at the same index
                for (int i = 0; i <= e.OldItems!.Count - 1; i++)
                {
                    var row = TableRowsByTableRowViewModel[(ITableRowViewModel)e.OldItems[i]!];
                    _ = TableRowsByTableRowViewModel.Remove((ITableRowViewModel)e.OldItems[i]!);
                    TableRowsByTableRowViewModel.Add((ITableRowViewModel)e.NewItems![i]!, row);
                    row.TableRowViewModel = (ITableRowViewModel)e.NewItems[i]!;
                    ResetRowContent(row);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset carries no items, so every row is dropped and any columns no longer used
                // are pruned.
                TableRowsByTableRowViewModel.Clear();
                Clear();
                RemoveUnusedColumnsAndNotify();
            }
        }
    }
}
