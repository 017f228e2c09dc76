// Stand-in for the host framework's kinds of dynamic data grid cell.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// The control a dynamic data grid cell is edited with.
    /// </summary>
    public enum DataGridCellControlType
    {
        /// <summary>
        /// A text box.
        /// </summary>
        TextBox
    }
}
