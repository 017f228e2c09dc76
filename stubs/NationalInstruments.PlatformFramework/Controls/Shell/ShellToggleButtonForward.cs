// Stand-in for the host shell's toggle button as named from this assembly; the type lives in NationalInstruments.Controls.
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(NationalInstruments.Controls.Shell.ShellToggleButton))]
