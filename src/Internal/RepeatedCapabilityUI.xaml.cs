/*
 * Ties the view model to the control's visual lifetime. Loading initializes the tree and saves
 * this control as a memento; unloading finalizes the tree and removes that memento, so the control
 * can be reused only while it is loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for RepeatedCapabilityUI.xaml
    /// </summary>
    internal partial class RepeatedCapabilityUI : UserControl
    {
        public RepeatedCapabilityUI(RepeatedCapabilityUIViewModel repeatedCapabilityUiViewModel)
        {
            InitializeComponent();

            DataContext = repeatedCapabilityUiViewModel;

            Loaded += (sender, args) =>
            {
                repeatedCapabilityUiViewModel.InitializeTreeItems();
                repeatedCapabilityUiViewModel.SaveMemento(this);
            };

            Unloaded += (sender, args) =>
            {
                repeatedCapabilityUiViewModel.FinalizeViewModel();
                repeatedCapabilityUiViewModel.ClearMemento();
            };
        }
    }
}
