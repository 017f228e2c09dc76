// Stand-in for the host framework's editable grid of list-mode values.
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A data grid whose rows and cells come from a dynamic data grid view model.
    /// </summary>
    public class DynamicDataGridControl : DataGrid
    {
    }
}
