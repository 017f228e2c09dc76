/*
 * Code-behind for the filter-results options view, bound to the table results container view
 * model. While the filter popup is open, the main window's key presses are watched so that Enter
 * closes it. Closing raises OnPopupClosed and removes that handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using NationalInstruments.Controls.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class TableResultsOptionsView : UserControl
    {
        public event EventHandler OnPopupClosed;
        public TableResultsOptionsView(TableResultsContainerViewModel tableResultsContainerViewModel)
        {
            InitializeComponent();
            DataContext = tableResultsContainerViewModel;
        }
        private void PopupClosed(object sender, EventArgs e)
        {
            OnPopupClosed?.Invoke(this, EventArgs.Empty);
            Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
        }

        private void PopupOpened(object sender, EventArgs e)
        {
            Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
        }

        public ICommand OpenPopupCommand
        {
            // Each read creates a new command, and all the command does is open the popup.
            get { return new RelayCommand(o => FilterResultsPopup.IsOpen = true); }
        }
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                FilterResultsPopup.IsOpen = false;
            }
        }
    }
}
