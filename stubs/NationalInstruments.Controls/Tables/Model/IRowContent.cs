// Stand-in for the host table control's row contract.
using System.Collections.Generic;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// The content of one table row.
    /// </summary>
    public interface IRowContent
    {
        /// <summary>
        /// Gets the value of each column the row has.
        /// </summary>
        IReadOnlyDictionary<IDataColumn, object> Values { get; }

        /// <summary>
        /// Gets the value shown in the column's cell.
        /// </summary>
        object GetValue(IDataColumn column);

        /// <summary>
        /// Sets the value of the column's cell; returns whether the row took it.
        /// </summary>
        bool SetValue(IDataColumn column, object newValue);
    }
}
