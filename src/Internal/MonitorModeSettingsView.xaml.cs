/*
 * Shows the monitor mode settings in a window positioned from the button that opened it. The
 * window closes on Escape and closes by itself when the active document changes. The weak event
 * subscription keeps the view model's event from holding the window alive.
 */
using System;
using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for MonitorModeSettingsView.xaml
    /// </summary>
    internal partial class MonitorModeSettingsView : BaseWindow
    {
        public MonitorModeSettingsView(MonitorModeSettingsViewModel monitorModeSettingsViewModel, FrameworkElement monitorModeSettingsButton)
        {
            InitializeComponent();
            DataContext = monitorModeSettingsViewModel;
            this.AddPositionableWindowBehavior(monitorModeSettingsButton);
            this.AddEscapableWindowBehavior();
            this.AddStudioWindowInputBindings();
            WeakEventManager<MonitorModeSettingsViewModel, EventArgs>.AddHandler(monitorModeSettingsViewModel, nameof(monitorModeSettingsViewModel.ActiveDocumentChanged), (sender, args) =>
                {
                    Close();
                });
        }
    }
}
