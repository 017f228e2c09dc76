using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
    /// Escapable Window Behavior that lets any window close when Escape is pressed
    /// </summary>
    public class EscapableWindowBehavior : Behavior<Window>
    {
        /// <summary>
        /// Attaches an escape listener to window close
        /// </summary>
        protected override void OnAttached()
        {
            // Despite the handler name, this subscribes to KeyDown, so a child that marks the key
            // as handled stops the window from closing.
            AssociatedObject.KeyDown += HandlePreviewKeyDown;
        }

        /// <summary>
        /// Detachs an escape listener from window close
        /// </summary>
        protected override void OnDetaching()
        {
            // Unsubscribing stops the behavior from closing a window it is no longer attached to.
            AssociatedObject.KeyDown -= HandlePreviewKeyDown;
        }

        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                AssociatedObject.Close();
            }
        }
    }
}
