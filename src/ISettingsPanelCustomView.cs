using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines the interface for a custom settings panel view.
    /// In addition, the view must also implement one of the IControl interfaces (such as ISettingsPanelTierTwoListItemView).
    /// </summary>
    /// <typeparam name="TViewModel">The view model class that is passed to <see cref="Initialize"/>.</typeparam>
    public interface ISettingsPanelCustomView<in TViewModel>
    {
        /// <summary>
        /// Initializes the data context for the view. This will be called as soon as the view is retrieved from the settings panel.
        /// </summary>
        /// <param name="viewModel">The view model, as specified by the view model creator callback in SettingsPanelBuilder.CreateControlViewModelAttribute.</param>
        void Initialize(TViewModel viewModel);
    }
}
