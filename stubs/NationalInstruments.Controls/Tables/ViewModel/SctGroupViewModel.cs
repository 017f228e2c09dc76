// Stand-in for the host table control's view model of a row group.
using System.Collections.Generic;

namespace NationalInstruments.Controls.Tables.ViewModel
{
    /// <summary>
    /// A group of table rows.
    /// </summary>
    public class SctGroupViewModel
    {
        /// <summary>
        /// Creates the group of the rows.
        /// </summary>
        public SctGroupViewModel(IList<SctRowViewModel> rows)
        {
            this.Rows = new SctRowViewModelCollection(rows);
        }

        /// <summary>
        /// Gets the rows of the group.
        /// </summary>
        public SctRowViewModelCollection Rows { get; }
    }
}
