// Stand-in for the host's shell tool bar button.
using System.Windows.Controls;

namespace NationalInstruments.Shell
{
    /// <summary>
    /// A button for a tool bar of the shell.
    /// </summary>
    public class ShellToolBarButton : Button
    {
    }
}
