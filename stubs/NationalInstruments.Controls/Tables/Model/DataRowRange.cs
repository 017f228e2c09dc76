// Stand-in for the host table control's run of rows.
namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A run of consecutive rows of a table.
    /// </summary>
    public class DataRowRange
    {
        /// <summary>
        /// Creates a run of rows starting at the given index.
        /// </summary>
        public DataRowRange(int startIndex, int count)
        {
            this.StartIndex = startIndex;
            this.Count = count;
        }

        /// <summary>
        /// Gets the index of the first row.
        /// </summary>
        public int StartIndex { get; }

        /// <summary>
        /// Gets the number of rows.
        /// </summary>
        public int Count { get; }
    }
}
