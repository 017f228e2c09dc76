// Stand-in for the host shell's button.
using System.Windows.Controls;

namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// A button in the shell's style.
    /// </summary>
    public class ShellButton : Button
    {
    }
}
