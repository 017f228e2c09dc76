/*
 * Hosts the list mode view, binds it to its view model and finalizes that view model when the
 * control unloads.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    internal partial class ListModeControl : UserControl
    {
        public ListModeControl(ListModeControlViewModel listModeControlViewModel)
        {
            // Set before InitializeComponent so bindings resolve against the view model as the
            // markup loads.
            DataContext = listModeControlViewModel;

            InitializeComponent();

            Unloaded += (_, _) => listModeControlViewModel.FinalizeViewModel();
        }

        private void OnDataGridRowSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            // Keeps the selected row visible; a cleared selection or a sender that is not a
            // DataGrid is ignored.
            if (dataGrid?.SelectedItem is object)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
            }
        }
    }
}
