// Stand-in for the host framework's description of a dynamic data grid cell.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// What one cell of a dynamic data grid shows and where it is.
    /// </summary>
    public class DynamicDataGridCellParameters
    {
        /// <summary>
        /// Creates the description of the cell at the column and row.
        /// </summary>
        public DynamicDataGridCellParameters(
            string columnHeader,
            double value,
            double columnMinWidth,
            int columnIndex,
            int rowIndex,
            DataGridCellControlType controlType,
            INumericValueFormatter valueFormatter,
            IUnits unit,
            bool isOutOfRange)
        {
            this.ColumnHeader = columnHeader;
            this.Value = value;
            this.ColumnMinWidth = columnMinWidth;
            this.ColumnIndex = columnIndex;
            this.RowIndex = rowIndex;
            this.ControlType = controlType;
            this.ValueFormatter = valueFormatter;
            this.Unit = unit;
            this.IsOutOfRange = isOutOfRange;
        }

        /// <summary>
        /// Gets the header of the cell's column.
        /// </summary>
        public string ColumnHeader { get; }

        /// <summary>
        /// Gets the value of the cell.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// Gets the minimum width of the cell's column.
        /// </summary>
        public double ColumnMinWidth { get; }

        /// <summary>
        /// Gets the index of the cell's column.
        /// </summary>
        public int ColumnIndex { get; }

        /// <summary>
        /// Gets the index of the cell's row.
        /// </summary>
        public int RowIndex { get; }

        /// <summary>
        /// Gets the control the cell is edited with.
        /// </summary>
        public DataGridCellControlType ControlType { get; }

        /// <summary>
        /// Gets the formatter that presents the value.
        /// </summary>
        public INumericValueFormatter ValueFormatter { get; }

        /// <summary>
        /// Gets the unit of the value.
        /// </summary>
        public IUnits Unit { get; }

        /// <summary>
        /// Gets a value indicating whether the cell is marked as out of range.
        /// </summary>
        public bool IsOutOfRange { get; }
    }
}
