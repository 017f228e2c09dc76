// Stand-in for the host framework's observer of dynamic data grid edits.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// Is told when the user changes a cell of a dynamic data grid.
    /// </summary>
    public interface IDynamicDataGridObserver
    {
        /// <summary>
        /// Called after the value of the cell at the row and column changed.
        /// </summary>
        void OnDynamicDataGridCellUpdated(int rowIndex, int columnIndex);
    }
}
