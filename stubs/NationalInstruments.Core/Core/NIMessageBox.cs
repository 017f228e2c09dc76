// Stand-in for the host's message box; shows a WPF message box.
using System.Windows;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Shows modal messages to the user.
    /// </summary>
    public static class NIMessageBox
    {
        /// <summary>
        /// Shows <paramref name="message"/> with an OK button.
        /// </summary>
        public static NIMessageBoxResult Show(string message)
        {
            return Show(message, string.Empty, NIMessageBoxButton.OK);
        }

        /// <summary>
        /// Shows <paramref name="message"/> under <paramref name="caption"/> with the given buttons.
        /// </summary>
        public static NIMessageBoxResult Show(string message, string caption, NIMessageBoxButton buttons)
        {
            return Show(message, caption, buttons, MessageBoxImage.None);
        }

        /// <summary>
        /// Shows <paramref name="message"/> under <paramref name="caption"/> with the given buttons and icon.
        /// </summary>
        public static NIMessageBoxResult Show(string message, string caption, NIMessageBoxButton buttons, MessageBoxImage image)
        {
            return ToResult(MessageBox.Show(message, caption, ToButton(buttons), image));
        }

        /// <summary>
        /// Shows <paramref name="message"/> over <paramref name="owner"/> under <paramref name="caption"/> with the given buttons and icon.
        /// </summary>
        public static NIMessageBoxResult Show(Window owner, string message, string caption, NIMessageBoxButton buttons, MessageBoxImage image)
        {
            return owner == null
                ? Show(message, caption, buttons, image)
                : ToResult(MessageBox.Show(owner, message, caption, ToButton(buttons), image));
        }

        private static MessageBoxButton ToButton(NIMessageBoxButton buttons)
        {
            return buttons == NIMessageBoxButton.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK;
        }

        private static NIMessageBoxResult ToResult(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.OK:
                    return NIMessageBoxResult.OK;
                case MessageBoxResult.Yes:
                    return NIMessageBoxResult.Yes;
                default:
                    return NIMessageBoxResult.No;
            }
        }
    }
}
