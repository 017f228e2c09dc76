// Stand-in for the host's base window of the plug-in's dialogs and popups (core:BaseWindow in XAML).
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.Core
{
    /// <summary>
    /// A WPF window with the behaviors the host's popups share: closing on Escape, opening next to an
    /// element and taking the main window's key bindings.
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>
        /// Closes the window when Escape is pressed in it.
        /// </summary>
        public void AddEscapableWindowBehavior()
        {
            this.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            };
        }

        /// <summary>
        /// Places the window just below <paramref name="positioningElement"/> when the window is loaded.
        /// </summary>
        public void AddPositionableWindowBehavior(FrameworkElement positioningElement)
        {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Loaded += (sender, e) =>
            {
                var source = PresentationSource.FromVisual(positioningElement);
                if (source?.CompositionTarget == null)
                {
                    return;
                }

                var devicePoint = positioningElement.PointToScreen(new Point(0, positioningElement.ActualHeight));
                var point = source.CompositionTarget.TransformFromDevice.Transform(devicePoint);
                this.Left = point.X;
                this.Top = point.Y;
            };
        }

        /// <summary>
        /// Adds the key bindings of the application's main window, so its shortcuts also work in this window.
        /// </summary>
        public void AddStudioWindowInputBindings()
        {
            var mainWindow = Application.Current?.MainWindow;
            if (mainWindow == null || mainWindow == this)
            {
                return;
            }

            foreach (InputBinding inputBinding in mainWindow.InputBindings)
            {
                this.InputBindings.Add(inputBinding);
            }
        }
    }
}
