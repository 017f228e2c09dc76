using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IModeViewModel : IInstrumentAttributeObserver, IAttributeCollectionObserver, IFinalizeViewModelObserver
    {
        /// <summary>
        /// Gets the name of this mode view model.
        /// </summary>
        string ModeName { get; }

        /// <summary>
        /// Gets the mode that this mode view model is for.
        /// </summary>
        IMode Mode { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this mode is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Creates the UI for this mode view.
        /// </summary>
        /// <returns></returns>
        FrameworkElement CreateModeViewContent();

        /// <summary>
        /// Gets the mode view header.
        /// </summary>
        /// <returns></returns>
        string GetModeViewHeader();

        /// <summary>
        /// Returns the mode layout to its preset arrangement.
        /// </summary>
        void PresetLayout();
    }
}
