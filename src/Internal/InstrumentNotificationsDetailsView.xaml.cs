/*
 * Popup window showing notification details. It binds to the shared notifications view model and
 * attaches positioning and escape behaviors, with positioning relative to the button that opened
 * it. It closes itself when the view model raises ActiveDocumentChanged.
 */
using System.Windows;
using System.Windows.Interactivity;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for InstrumentNotificationsDetailsView.xaml
    /// </summary>
    internal partial class InstrumentNotificationsDetailsView : BaseWindow
    {
        public InstrumentNotificationsDetailsView(InstrumentNotificationsViewModel instrumentNotificationsViewModel, FrameworkElement detailsButton)
        {
            InitializeComponent();

            DataContext = instrumentNotificationsViewModel;

            var positionableWindowBehavior = new PositionableWindowBehavior(detailsButton);
            var escapableWindowBehavior = new EscapableWindowBehavior();

            Interaction.GetBehaviors(this).AddRange(new Behavior[] { positionableWindowBehavior, escapableWindowBehavior } );

            // The weak handler keeps the view model's event from holding this window in memory
            // after it closes.
            WeakEventManager<InstrumentNotificationsViewModel, System.EventArgs>.AddHandler(
                instrumentNotificationsViewModel,
                nameof(instrumentNotificationsViewModel.ActiveDocumentChanged),
                (sender, args) => Close());
        }
    }
}
