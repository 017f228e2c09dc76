// Stand-in for the host table control's sort order of a column.
using System.ComponentModel;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// Orders rows by the values of one column.
    /// </summary>
    public class SortDescription
    {
        /// <summary>
        /// Creates a sort order by the column in the given direction.
        /// </summary>
        public SortDescription(ColumnDescriptor columnDescriptor, ListSortDirection direction)
        {
            this.ColumnDescriptor = columnDescriptor;
            this.Direction = direction;
        }

        /// <summary>
        /// Gets the column to order by.
        /// </summary>
        public ColumnDescriptor ColumnDescriptor { get; }

        /// <summary>
        /// Gets the direction of the order.
        /// </summary>
        public ListSortDirection Direction { get; }
    }
}
