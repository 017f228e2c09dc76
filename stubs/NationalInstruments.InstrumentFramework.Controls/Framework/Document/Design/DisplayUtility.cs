// Stand-in for the host framework's window placement helper.
namespace NationalInstruments.InstrumentFramework.Document.Design
{
    using System.Windows;

    /// <summary>
    /// Places windows on the screen.
    /// </summary>
    public static class DisplayUtility
    {
        /// <summary>
        /// Moves the window so its top-left corner lies at the bottom-left corner of the element.
        /// </summary>
        public static void SetWindowPosition(Window window, FrameworkElement positioningElement)
        {
            var position = positioningElement.PointToScreen(new Point(0, positioningElement.ActualHeight));
            window.Left = position.X;
            window.Top = position.Y;
        }
    }
}
