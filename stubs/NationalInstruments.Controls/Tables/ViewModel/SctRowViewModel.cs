// Stand-in for the host table control's view model of one row.
using System.ComponentModel;
using NationalInstruments.Controls.Tables.Model;

namespace NationalInstruments.Controls.Tables.ViewModel
{
    /// <summary>
    /// Shows one row of a table and reports when its cells change.
    /// </summary>
    public class SctRowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Creates the view model of the row.
        /// </summary>
        public SctRowViewModel(IRowContent rowContent)
        {
            this.RowContent = rowContent;
        }

        /// <summary>
        /// Raised when the cells of the row change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the row shown.
        /// </summary>
        public IRowContent RowContent { get; }

        /// <summary>
        /// Reports that the row's cells changed.
        /// </summary>
        internal void NotifyValuesChanged()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
