/*
 * A dialog bound to DeembeddingPopUpViewModel that closes when RequestClose fires; the weak
 * subscription stops the view model from keeping the window alive.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Windows;

    internal partial class DeembeddingPopUpView : Core.BaseWindow
    {
        public DeembeddingPopUpView(DeembeddingPopUpViewModel viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
            WeakEventManager<DeembeddingPopUpViewModel, System.EventArgs>.AddHandler(viewModel, nameof(viewModel.RequestClose), (sender, args) => this.Close());
        }
    }
}
