using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Creates and aligns a custom visual for an attribute.
    /// </summary>
    public interface ICustomVisualStrategy
    {
        /// <summary>
        /// Gets the delegate that creates the custom visual.
        /// </summary>
        CreateCustomVisualDelegate CreateCustomVisual { get; }

        /// <summary>
        /// Aligns the given custom visual.
        /// </summary>
        /// <param name="customVisual">The custom visual to align.</param>
        /// <returns>The aligned custom visual.</returns>
        FrameworkElement AlignCustomVisual(FrameworkElement customVisual);
    }
}
