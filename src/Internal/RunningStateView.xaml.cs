/*
 * WPF user control whose code-behind only loads its XAML and binds it to the given
 * RunningStateViewModel.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for RunningStateView.xaml
    /// </summary>
    internal partial class RunningStateView : UserControl
    {
        public RunningStateView(RunningStateViewModel runningStateViewModel)
        {
            InitializeComponent();
            DataContext = runningStateViewModel;
        }
    }
}
