/*
 * Binds the trigger header panel to its view model and shows the control built for the
 * trigger-type attribute. The action list the view model creates follows the control's lifetime:
 * it is built when the control loads and disposed when it unloads.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Windows;
    using System.Windows.Controls;
    using Document;
    using Document.Design;

    /// <summary>
    /// Interaction logic for TriggerHeaderView.xaml
    /// </summary>
    internal partial class TriggerHeaderView : UserControl, ISettingsPanelCustomView<TriggerHeaderViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerHeaderView" /> class.
        /// </summary>
        public TriggerHeaderView()
        {
            this.InitializeComponent();
        }

        /// <inheritdoc />
        public void Initialize(TriggerHeaderViewModel triggerHeaderViewModel)
        {
            this.DataContext = triggerHeaderViewModel;
            this.TriggerTypeContentControl.Content = InstrumentPanelsViewContentConverter.GetViewModelControlForSettingsPanel(triggerHeaderViewModel.TriggerTypeViewModelAttribute, false);
            // Each Loaded rebuilds the list and each Unloaded disposes it, so a panel that is
            // unloaded and shown again gets a fresh list rather than a disposed one.
            WeakEventManager<TriggerHeaderView, System.EventArgs>.AddHandler(this, "Loaded", (object sender, System.EventArgs args) => { triggerHeaderViewModel?.CreateDisposableViewModelActionList(); });
            WeakEventManager<TriggerHeaderView, System.EventArgs>.AddHandler(this, "Unloaded", (object sender, System.EventArgs args) => { triggerHeaderViewModel?.Dispose(); });
        }
    }
}
