// Stand-in for the host table control's column descriptor.
namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// Describes a column shown by a table.
    /// </summary>
    public class ColumnDescriptor
    {
        /// <summary>
        /// Creates a descriptor for the column.
        /// </summary>
        public ColumnDescriptor(IDataColumn column)
        {
            this.Column = column;
        }

        /// <summary>
        /// Gets the described column.
        /// </summary>
        public IDataColumn Column { get; }
    }
}
