// Stand-in for the host framework's delegate that creates the custom visual of a view-model attribute.
using System;
using System.Windows;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the custom visual of a view-model attribute and hands it, with its row height, to the given action.
    /// </summary>
    public delegate void CreateCustomVisualDelegate(Action<FrameworkElement, GridLength> addCustomVisualAction, IInstrumentViewModel instrumentViewModel, IViewModelAttribute viewModelAttribute);
}
