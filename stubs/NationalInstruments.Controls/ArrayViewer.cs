// Stand-in for the host control library's array viewer.
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Shows the elements of an array.
    /// </summary>
    public class ArrayViewer : ItemsControl
    {
    }
}
