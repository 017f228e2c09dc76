// Stand-in for the host table control's view model of a table.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls.Tables.Model;

namespace NationalInstruments.Controls.Tables.ViewModel
{
    /// <summary>
    /// Shows the rows of a data source in groups, filtered by the filter descriptions.
    /// </summary>
    public abstract class ContentSctViewModel
    {
        private readonly List<FilterDescription> filterDescriptions = new List<FilterDescription>();
        private readonly Dictionary<IRowContent, SctRowViewModel> rowViewModels = new Dictionary<IRowContent, SctRowViewModel>();

        /// <summary>
        /// Creates the view model of the data source and follows its row changes.
        /// </summary>
        protected ContentSctViewModel(ContentDataSource dataSource)
        {
            this.DataSource = dataSource;
            dataSource.RowsAdded += this.RowsAdded;
            dataSource.RowsRemoved += this.RowsRemoved;
        }

        /// <summary>
        /// Gets the data source shown.
        /// </summary>
        public ContentDataSource DataSource { get; }

        /// <summary>
        /// Gets or sets the number of leading columns that do not scroll.
        /// </summary>
        public int FrozenColumnCount { get; set; }

        /// <summary>
        /// Gets the groups of the active rows: one per grouping value, or a single group when the rows are not grouped.
        /// </summary>
        public IEnumerable<SctGroupViewModel> VisibleGroups
        {
            get
            {
                if (this.DataSource.GroupSortDescription == null)
                {
                    return new[] { new SctGroupViewModel(this.GetRowViewModels(this.DataSource.ActiveRows)) };
                }

                return this.DataSource.GroupBy(this.DataSource.GroupSortDescription)
                    .Select(group => new SctGroupViewModel(this.GetRowViewModels(group)))
                    .ToArray();
            }
        }

        /// <summary>
        /// Adds a filter; it takes effect on the next call of <see cref="Filter"/>.
        /// </summary>
        public void AddFilterDescription(FilterDescription filterDescription)
        {
            this.filterDescriptions.Add(filterDescription);
        }

        /// <summary>
        /// Removes all filters; this takes effect on the next call of <see cref="Filter"/>.
        /// </summary>
        public void ClearFilters()
        {
            this.filterDescriptions.Clear();
        }

        /// <summary>
        /// Makes only the rows that pass every filter active.
        /// </summary>
        public void Filter()
        {
            FilterDescription[] filters = this.filterDescriptions.ToArray();
            this.DataSource.ApplyFilter(row => filters.All(filter => filter.Predicate(row)));
        }

        /// <summary>
        /// Called after rows were added to the data source.
        /// </summary>
        public virtual void RowsAdded(IRowContent[] addedRows, int[] indices)
        {
        }

        /// <summary>
        /// Called after rows were removed from the data source.
        /// </summary>
        public virtual void RowsRemoved(IRowContent[] removedRows, int[] indices)
        {
            foreach (IRowContent row in removedRows)
            {
                this.rowViewModels.Remove(row);
            }
        }

        private IList<SctRowViewModel> GetRowViewModels(IEnumerable<IRowContent> rows)
        {
            var result = new List<SctRowViewModel>();
            foreach (IRowContent row in rows)
            {
                if (!this.rowViewModels.TryGetValue(row, out SctRowViewModel rowViewModel))
                {
                    rowViewModel = new SctRowViewModel(row);
                    this.rowViewModels.Add(row, rowViewModel);
                }

                result.Add(rowViewModel);
            }

            return result;
        }
    }
}
