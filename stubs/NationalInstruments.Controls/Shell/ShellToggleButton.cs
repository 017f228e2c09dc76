// Stand-in for the host shell's toggle button.
using System.Windows.Controls.Primitives;

namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// A toggle button in the shell's style.
    /// </summary>
    public class ShellToggleButton : ToggleButton
    {
    }
}
