using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Scalar table of results, shown with a label and a color in the info panel.
    /// </summary>
    internal interface ITableResultViewModel
    {
        /// <summary>
        /// Gets the scalar UX View element
        /// </summary>
        FrameworkElement ScalarTableView { get; }

        /// <summary>
        /// Gets the data label for mode grouping in the Instrument Info Panel
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Gets the color for the mode. 
        /// </summary>
        Brush MeasurementColor { get; }
    }
}
