// Stand-in for the host table control's column contract.
namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public interface IDataColumn
    {
        /// <summary>
        /// Gets the value a cell of this column has when nothing was set.
        /// </summary>
        object DefaultValue { get; }

        /// <summary>
        /// Gets a value indicating whether the cells of this column cannot be edited.
        /// </summary>
        bool IsReadOnly { get; }
    }
}
