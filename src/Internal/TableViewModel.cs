using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using NationalInstruments.Controls.Tables.ViewModel;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents the table control view-model for the mult-channel data sources.
    /// </summary>
    internal sealed class TableViewModel : ContentSctViewModel
    {
        #region Public Properties
        public ObservableCollection<ITableRowViewModel> TableRows { get; private set; }

        /// <summary>
        /// Gets the current chain view model
        /// </summary>
        public IInstrumentViewModel InstrumentViewModel
        {
            get { return TableDataSource.InstrumentViewModel; }
        }

        /// <summary>
        /// Returns this instance so bindings can reach the table view model by this name.
        /// </summary>
        public TableViewModel ChannelDataViewModel
        {
            get { return this; }
        }

        #endregion

        internal TableDataSource TableDataSource
        {
            // The cast assumes the base data source is always the TableDataSource given to the
            // constructor.
            get { return (TableDataSource)DataSource; }
        }

        internal SortDescription GroupSortDescription
        {
            get;
            private set;
        }

        public TableViewModel(TableDataSource contentDataSource)
            : base(contentDataSource)
        {
            TableRows = contentDataSource.TableRows;
            // Filtered data is provided by the data source itself
            FrozenColumnCount = 0; // Note that freezing the columns must come after the base constructor is called.

            // Add an attribute action list for each row
            contentDataSource.ForEach(r => AddAttributeActionList((TableRowContent)r));
        }

        public override void RowsAdded(IRowContent[] addedRows, int[] indices)
        {
            base.RowsAdded(addedRows, indices);
            // Rows added later are registered the same way as those present at construction, so
            // every row can be deregistered on removal.
            addedRows.ForEach(r => AddAttributeActionList((TableRowContent)r));
        }

        public override void RowsRemoved(IRowContent[] removedRows, int[] indices)
        {
            // Deregistering the stored lists stops removed rows from receiving attribute updates;
            // rows added without AddAttributeActionList would have a null list here.
            base.RowsRemoved(removedRows, indices);
            foreach (var row in removedRows)
            {
                ((TableRowContent)row).ViewModelAttributeActionLists.ForEach(
                    list => InstrumentViewModel.RemoveAttributeActionList(list));
            }
        }

        #region Filtering

        internal void FilterByValue(string valueText)
        {
            // Existing filters are cleared first so each search replaces the previous one instead
            // of narrowing it.
            ClearFilters();
            if (valueText != null)
            {
                // The filter passes only row contents where some non-null cell value contains the
                // text, ignoring case; a null text leaves the table unfiltered.
                var filter = new FilterDescription(o => o is IRowContent row &&
                                                         row.Values.Values
                                                         .Any(value => value != null && value.ToString().Contains(valueText, StringComparison.InvariantCultureIgnoreCase)));
                AddFilterDescription(filter);
            }
            Filter();
        }

        /// <summary>
        /// Filter the table based on the specified filter text.
        /// Each column is to be checked.
        /// </summary>
        /// <param name="filterText"></param>
        /// <param name="changes"></param>
        internal void OnFilterTextChanged(string filterText, ICollection<TextChange> changes)
        {
            // Filtering through search box filters all of the columns
            FilterByValue(filterText);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Get all of the attributes associated with this table model
        /// </summary>
        private IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists(TableRowContent rowContent)
        {
            // action list for the attributes in the table
            var tableAttributeActionList = AttributeActionListFactory.CreateViewModelAttributeActionList();
            foreach (var attribute in rowContent.ViewModelAttributes)
            {
                tableAttributeActionList.Add(attribute, () => UpdateTableData(rowContent, attribute));
            }

            // List of all attribute action lists for this view model
            var viewModelAttributeActionLists = new List<IViewModelAttributeActionList>() { tableAttributeActionList };

            // Lastly, get all of the attribute action lists which are associated with the attributes of this table
            foreach (var attribute in rowContent.ViewModelAttributes)
            {
                // Each attribute also contributes its own action lists, which are registered and
                // later removed together with the table list.
                viewModelAttributeActionLists.AddRange(attribute.CreateViewModelAttributeActionLists());
            }

            return viewModelAttributeActionLists;
        }

        private void AddAttributeActionList(TableRowContent rowContent)
        {
            var attributeActionLists = CreateViewModelAttributeActionLists(rowContent);

            // Every list is registered with the instrument view model.
            attributeActionLists.ForEach(list =>
                InstrumentViewModel.AddAttributeActionList(list));

            // Store the attribute action lists so that they can be removed later.
            rowContent.ViewModelAttributeActionLists = attributeActionLists;
        }

        private void UpdateTableData(TableRowContent row, IViewModelAttribute attribute)
        {
            // Update the contents
            row.RefreshAttributeValue(attribute);

            // Live-updating attributes refresh only their own column, while other changes refresh
            // whole rows in every visible group.
            if (attribute.LiveUpdate)
            {
                // Live update descriptions that are only in the currently visible groups
                foreach (var group in VisibleGroups)
                {
                    // Groups outside the visible set are not notified.
                    NotifyRows(group, attribute);
                }
            }
            else
            {
                // A null row and null column notify a change for every row and column in the
                // group.
                VisibleGroups.ForEach(g => g.Rows.NotifyRowColumnValueChanged(null, null));
            }
        }

        private void NotifyRows(SctGroupViewModel group, IViewModelAttribute attribute)
        {
            bool newColumnCreated;
            // The new-column flag is not used; only the descriptor's column is needed.
            var columnDescriptor = TableDataSource.ColumnManager.GetColumnDescriptor(attribute, out newColumnCreated);
            // args as null means refresh the entire table.
            group.Rows.NotifyRowColumnValueChanged(null as SctRowViewModel, columnDescriptor.Column);
        }
        #endregion
    }
}
