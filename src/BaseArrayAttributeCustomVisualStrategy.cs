namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using NationalInstruments.InstrumentFramework.Document;
    using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// Base class that defines the custom visual for array attributes.
    /// </summary>
    /// <typeparam name="TData">Type of array data.</typeparam>
    public abstract class BaseArrayAttributeCustomVisualStrategy<TData> : BaseCustomVisualStrategy, ICustomVisualStrategy where TData : struct, IComparable
    {
        /// <summary>
        /// Generates an array configuration control for the given instrument and view model attribute.
        /// </summary>
        /// <param name="addCustomVisualAction">
        /// Alignment action that takes the generated array configuration control and adds it to the UI layout tree.
        /// The second parameter is the width of the control (used for UI layout purposes).
        /// </param>
        /// <param name="instrumentViewModel">Instrument view model.</param>
        /// <param name="arrayViewModelAttribute">Array view model attribute.</param>
        protected static void CreateCustomVisualForArrayConfigurationViewModelAttribute(
            Action<FrameworkElement, GridLength> addCustomVisualAction,
            IInstrumentViewModel instrumentViewModel,
            IViewModelAttribute arrayViewModelAttribute)
        {
            // The "as" cast yields null when the attribute's element type is not TData, so the
            // view model then gets a null attribute.
            ArrayConfigurationViewModel<TData> arrayConfigurationViewModel = new ArrayConfigurationViewModel<TData>(arrayViewModelAttribute as BaseArrayViewModelAttribute<TData>, instrumentViewModel);
            ArrayConfigurationView arrayConfigurationView = new ArrayConfigurationView(arrayConfigurationViewModel);
            addCustomVisualAction.Invoke(arrayConfigurationView, GridLength.Auto);
            // Disposing on Unloaded ties the view model's lifetime to the view; a view that is
            // reloaded keeps the disposed view model.
            arrayConfigurationView.Unloaded += (sender, args) =>
            {
                arrayConfigurationViewModel.Dispose();
            };
        }
    }
}
