// Stand-in for the host framework's view model of a dynamic data grid.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// Holds the rows of a dynamic data grid and reports the user's cell edits to an observer.
    /// </summary>
    public class DynamicDataGridViewModel
    {
        private readonly IDynamicDataGridObserver observer;

        /// <summary>
        /// Creates the view model that reports cell edits to the observer.
        /// </summary>
        public DynamicDataGridViewModel(IDynamicDataGridObserver observer)
        {
            this.observer = observer;
        }

        /// <summary>
        /// Gets the rows of the grid.
        /// </summary>
        public ObservableCollection<DynamicDataGridRowItem> DynamicDataGridRowItems { get; } = new ObservableCollection<DynamicDataGridRowItem>();

        /// <summary>
        /// Replaces the rows with rows built from the cells, grouped by row index and ordered by column index.
        /// </summary>
        public void UpdateDynamicDataGridRowItems(IEnumerable<DynamicDataGridCellParameters> cellParameters)
        {
            this.DynamicDataGridRowItems.Clear();
            foreach (IGrouping<int, DynamicDataGridCellParameters> row in cellParameters.GroupBy(cell => cell.RowIndex).OrderBy(row => row.Key))
            {
                this.DynamicDataGridRowItems.Add(new DynamicDataGridRowItem(
                    row.OrderBy(cell => cell.ColumnIndex).Select(cell => new DynamicDataGridCellContent(cell, this.observer)).ToArray()));
            }
        }
    }
}
