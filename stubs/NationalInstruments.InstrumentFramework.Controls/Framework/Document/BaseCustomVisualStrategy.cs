// Stand-in for the host framework's base of custom visual strategies.
namespace NationalInstruments.InstrumentFramework.Document
{
    using System.Windows;

    /// <summary>
    /// Creates the custom visual of an attribute and aligns it in the settings layout.
    /// </summary>
    public abstract class BaseCustomVisualStrategy
    {
        /// <summary>
        /// Gets the delegate that creates the custom visual.
        /// </summary>
        public abstract CreateCustomVisualDelegate CreateCustomVisual { get; }

        /// <summary>
        /// Aligns the custom visual; the base returns it as it is.
        /// </summary>
        public virtual FrameworkElement AlignCustomVisual(FrameworkElement customVisual)
        {
            return customVisual;
        }
    }
}
