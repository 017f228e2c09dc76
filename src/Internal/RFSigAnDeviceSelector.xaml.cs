/*
 * WPF dialog window that shows a device selection bound to an RFSigAnDeviceSelectorViewModel and
 * closes itself when that view model raises RequestClose. The constructor subscribes to
 * RequestClose and PreviewKeyDown, and OnClosed removes both handlers. Without that removal, the
 * view model's event would keep holding a reference to the closed window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A view to show a single control to provide the ability to select the device that should be applied to multi-slot
    /// instruments
    /// </summary>
    internal partial class RFSigAnDeviceSelector : BaseWindow
    {
        private const int DialogHeight = 250; // in DIP units
        private const int DialogWidth = 300; // in DIP units

        public RFSigAnDeviceSelector(RFSigAnDeviceSelectorViewModel deviceSelectorViewModel)
        {
            InitializeComponent();

            DataContext = deviceSelectorViewModel;

            // The dialog is owned by the application's main window, so Application.Current must
            // exist when the dialog is constructed.
            Owner = Application.Current.MainWindow;

            deviceSelectorViewModel.RequestClose += RequestWindowClose;
            PreviewKeyDown += HandlePreviewKeyDown;

            // Assigned after InitializeComponent, so this fixed size overrides any size set in the
            // XAML.
            Height = DialogHeight;
            Width = DialogWidth;
        }

        public string SelectedDevice { get; set; }

        public int DeviceIndex { get; set; }

        public IEnumerable<string> DeviceNames { get; private set; }

        protected override void OnClosed(EventArgs e)
        {
            // The handlers are detached after the base close handling has run.
            base.OnClosed(e);

            ((RFSigAnDeviceSelectorViewModel)DataContext).RequestClose -= RequestWindowClose;
            PreviewKeyDown -= HandlePreviewKeyDown;
        }

        private void RequestWindowClose(object sender, EventArgs eventArgs)
        {
            // Closing runs OnClosed, which detaches this handler from the view model.
            Close();
        }

        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    break;
            }
        }
    }
}
