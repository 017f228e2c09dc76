// Stand-in for the host shell's combo box.
using System.Windows.Controls;

namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// A combo box in the shell's style.
    /// </summary>
    public class ShellComboBox : ComboBox
    {
    }
}
