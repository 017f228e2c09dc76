// Stand-in for the host framework's file dialog helper.
namespace NationalInstruments.InstrumentFramework.Document
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Win32;

    /// <summary>
    /// Shows standard dialogs.
    /// </summary>
    public static class DialogUtilities
    {
        /// <summary>
        /// Lets the user pick a file; returns its path, or an empty string when the dialog was canceled.
        /// </summary>
        /// <param name="title">The dialog title.</param>
        /// <param name="initialPath">The file selected when the dialog opens.</param>
        /// <param name="filters">Filter names and their patterns, in order.</param>
        public static string BrowseForFile(string title, string initialPath, Dictionary<string, string> filters)
        {
            var dialog = new OpenFileDialog
            {
                Title = title,
                FileName = initialPath,
                Filter = string.Join("|", filters.Select(filter => filter.Key + "|" + filter.Value)),
            };

            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }
    }
}
