/*
 * Code-behind for the layout settings panel; it only loads the markup defined in XAML.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    internal partial class LayoutSettingsView : UserControl
    {
        public LayoutSettingsView()
        {
            InitializeComponent();
        }
    }
}
