// Stand-in for the host framework's row of a dynamic data grid.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// One row of a dynamic data grid.
    /// </summary>
    public class DynamicDataGridRowItem
    {
        /// <summary>
        /// Creates the row of the cells, in column order.
        /// </summary>
        public DynamicDataGridRowItem(IReadOnlyList<DynamicDataGridCellContent> cellContents)
        {
            this.DynamicDataGridCellContents = cellContents;
        }

        /// <summary>
        /// Gets the cells of the row, in column order.
        /// </summary>
        public IReadOnlyList<DynamicDataGridCellContent> DynamicDataGridCellContents { get; }
    }
}
