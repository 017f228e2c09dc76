using System.Windows;
using System.Windows.Interactivity;
using NationalInstruments.InstrumentFramework.Document.Design;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
	/// Positions a window relative to an element when the window is loaded.
	/// </summary>
	public class PositionableWindowBehavior : Behavior<Window>
    {
        /// <summary>
        /// Held for the lifetime of the behavior and passed unchanged to DisplayUtility each time
        /// the window loads.
        /// </summary>
        private readonly FrameworkElement positioningElement;

        /// <summary>
        /// Initializes a new instance of the PositionableWindowBehavior class.
        /// </summary>
        /// <param name="positioningElement">The element used to position the window.</param>
        public PositionableWindowBehavior(FrameworkElement positioningElement)
        {
            this.positioningElement = positioningElement;
        }

        protected override void OnAttached()
        {
            // Positioning waits for Loaded rather than running here, so the window has been laid
            // out before it is moved.
            AssociatedObject.Loaded += WindowLoaded;
        }

        protected override void OnDetaching()
        {
            // Unsubscribing keeps the handler from firing after detach.
            AssociatedObject.Loaded -= WindowLoaded;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            DisplayUtility.SetWindowPosition(AssociatedObject, positioningElement);
        }
    }
}
