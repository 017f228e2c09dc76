/*
 * Hosts a mode's content and binds it by making the given mode view model its data context.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ModeView.xaml
    /// </summary>
    internal partial class ModeView : UserControl
    {
        public ModeView(IModeViewModel modeViewModel)
        {
            InitializeComponent();
            DataContext = modeViewModel;
        }
    }
}
