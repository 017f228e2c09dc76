// Stand-in for the host table control's row data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// Holds the rows and columns of a table, the rows that pass the current filter, and the grouping.
    /// </summary>
    public abstract class ContentDataSource : IEnumerable<IRowContent>
    {
        private readonly List<IRowContent> rows = new List<IRowContent>();
        private readonly List<IRowContent> activeRows = new List<IRowContent>();
        private Predicate<object> filter;

        /// <summary>
        /// Raised with the rows added and their indices.
        /// </summary>
        internal event Action<IRowContent[], int[]> RowsAdded;

        /// <summary>
        /// Raised with the rows removed and the indices they had.
        /// </summary>
        internal event Action<IRowContent[], int[]> RowsRemoved;

        /// <summary>
        /// Gets the columns the table can show.
        /// </summary>
        public NotifyingCollection<ColumnDescriptor> AllColumns { get; } = new NotifyingCollection<ColumnDescriptor>();

        /// <summary>
        /// Gets the rows that pass the current filter.
        /// </summary>
        public IReadOnlyList<IRowContent> ActiveRows => this.activeRows;

        /// <summary>
        /// Gets or sets the order by which rows are grouped.
        /// </summary>
        public SortDescription GroupSortDescription { get; set; }

        /// <summary>
        /// Adds a row at the end.
        /// </summary>
        public void Add(IRowContent row)
        {
            this.rows.Add(row);
            this.UpdateActiveRows();
            this.RowsAdded?.Invoke(new[] { row }, new[] { this.rows.Count - 1 });
        }

        /// <summary>
        /// Removes the row at the index.
        /// </summary>
        public void RemoveItemAt(int index)
        {
            IRowContent row = this.rows[index];
            this.rows.RemoveAt(index);
            this.UpdateActiveRows();
            this.RowsRemoved?.Invoke(new[] { row }, new[] { index });
        }

        /// <summary>
        /// Removes all rows.
        /// </summary>
        public void Clear()
        {
            IRowContent[] removedRows = this.rows.ToArray();
            this.rows.Clear();
            this.activeRows.Clear();
            this.RowsRemoved?.Invoke(removedRows, Enumerable.Range(0, removedRows.Length).ToArray());
        }

        /// <summary>
        /// Sets the column's value in the active rows of the ranges; returns the indices of the rows that took it.
        /// </summary>
        public virtual IEnumerable<int> SetValue(IEnumerable<DataRowRange> rowRanges, IDataColumn column, object value)
        {
            var modified = new List<int>();
            foreach (DataRowRange range in rowRanges)
            {
                for (int index = range.StartIndex; index < range.StartIndex + range.Count; index++)
                {
                    if (this.activeRows[index].SetValue(column, value))
                    {
                        modified.Add(index);
                    }
                }
            }

            return modified;
        }

        /// <summary>
        /// Groups the active rows by the text of their value in the sort column, in the sort direction.
        /// </summary>
        public IEnumerable<IGrouping<string, IRowContent>> GroupBy(SortDescription sortDescription)
        {
            IDataColumn column = sortDescription.ColumnDescriptor.Column;
            IEnumerable<IGrouping<string, IRowContent>> groups =
                this.activeRows.GroupBy(row => Convert.ToString(row.GetValue(column), CultureInfo.CurrentCulture));
            return sortDescription.Direction == ListSortDirection.Ascending
                ? groups.OrderBy(group => group.Key, StringComparer.CurrentCulture)
                : groups.OrderByDescending(group => group.Key, StringComparer.CurrentCulture);
        }

        /// <summary>
        /// Adds a column descriptor for each of the columns that the table does not have yet.
        /// </summary>
        public void AddNewColumnsAndNotify(IEnumerable<IDataColumn> columns)
        {
            foreach (IDataColumn column in columns)
            {
                if (!this.AllColumns.Any(descriptor => descriptor.Column == column))
                {
                    this.AllColumns.Add(new ColumnDescriptor(column));
                }
            }
        }

        /// <summary>
        /// Removes the column descriptors of columns that no row has.
        /// </summary>
        public void RemoveUnusedColumnsAndNotify()
        {
            foreach (ColumnDescriptor descriptor in this.AllColumns.ToArray())
            {
                if (!this.rows.Any(row => row.Values.ContainsKey(descriptor.Column)))
                {
                    this.AllColumns.Remove(descriptor);
                }
            }
        }

        /// <summary>
        /// Returns the rows in order.
        /// </summary>
        public IEnumerator<IRowContent> GetEnumerator()
        {
            return this.rows.GetEnumerator();
        }

        /// <summary>
        /// Returns the rows in order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Keeps only the rows the filter accepts active; a null filter makes all rows active.
        /// </summary>
        internal void ApplyFilter(Predicate<object> rowFilter)
        {
            this.filter = rowFilter;
            this.UpdateActiveRows();
        }

        private void UpdateActiveRows()
        {
            this.activeRows.Clear();
            this.activeRows.AddRange(this.rows.Where(row => this.filter == null || this.filter(row)));
        }
    }
}
