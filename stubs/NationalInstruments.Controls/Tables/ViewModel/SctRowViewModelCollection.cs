// Stand-in for the host table control's rows of a group.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NationalInstruments.Controls.Tables.Model;

namespace NationalInstruments.Controls.Tables.ViewModel
{
    /// <summary>
    /// The row view models of a group.
    /// </summary>
    public class SctRowViewModelCollection : ReadOnlyCollection<SctRowViewModel>
    {
        /// <summary>
        /// Creates the collection over the rows.
        /// </summary>
        public SctRowViewModelCollection(IList<SctRowViewModel> rows)
            : base(rows)
        {
        }

        /// <summary>
        /// Reports a changed cell value; a null row means every row, and a null column every column.
        /// </summary>
        public void NotifyRowColumnValueChanged(SctRowViewModel row, IDataColumn column)
        {
            if (row != null)
            {
                row.NotifyValuesChanged();
                return;
            }

            foreach (SctRowViewModel item in this)
            {
                item.NotifyValuesChanged();
            }
        }
    }
}
