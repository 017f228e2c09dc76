// Stand-in for the host shell's data grid.
namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// A data grid in the shell's style.
    /// </summary>
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }
}
