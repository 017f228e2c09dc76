// Stand-in for the host framework's content of a dynamic data grid cell.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// The value of one cell of a dynamic data grid; a change is reported to the grid's observer.
    /// </summary>
    public class DynamicDataGridCellContent
    {
        private readonly IDynamicDataGridObserver observer;
        private readonly int rowIndex;
        private readonly int columnIndex;
        private object currentValue;

        /// <summary>
        /// Creates the content of the described cell.
        /// </summary>
        public DynamicDataGridCellContent(DynamicDataGridCellParameters parameters, IDynamicDataGridObserver observer)
        {
            this.observer = observer;
            this.rowIndex = parameters.RowIndex;
            this.columnIndex = parameters.ColumnIndex;
            this.currentValue = parameters.Value;
        }

        /// <summary>
        /// Gets or sets the value of the cell; setting it tells the observer.
        /// </summary>
        public object CurrentValue
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                this.currentValue = value;
                this.observer.OnDynamicDataGridCellUpdated(this.rowIndex, this.columnIndex);
            }
        }
    }
}
