namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a row of tabular data item.
    /// </summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class TabularDataItemRow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItemRow"/> class.
        /// </summary>
        /// <param name="rowHeader">The row header.</param>
        /// <param name="values">The values in this row.</param>
        /// <param name="unit">The unit of value.</param>
        public TabularDataItemRow(string rowHeader, string[] values, string unit)
        {
            RowHeader = rowHeader;
            // The array is stored without being copied, so changes the caller makes later show up
            // in the written row.
            RowValues = values;
            // The shorter constructors pass an empty string, not null, so Unit is null only when
            // null is passed in explicitly.
            Unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItemRow"/> class.
        /// </summary>
        /// <param name="rowHeader">The row header.</param>
        /// <param name="values">The values in this row.</param>
        public TabularDataItemRow(string rowHeader, string[] values)
                    : this(rowHeader, values, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItemRow"/> class.
        /// </summary>
        /// <param name="rowHeader">The row header.</param>
        /// <param name="value">The value in this row.</param>
        /// <param name="unit">The unit of value.</param>
        public TabularDataItemRow(string rowHeader, string value, string unit)
                    : this(rowHeader, new[] { value }, unit)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItemRow"/> class.
        /// </summary>
        /// <param name="rowHeader">The row header.</param>
        /// <param name="value">The value in this row.</param>
        public TabularDataItemRow(string rowHeader, string value)
                    : this(rowHeader, value, string.Empty)
        {
        }

        /// <summary>
        /// Gets the row header.
        /// </summary>
        public string RowHeader { get; private set; }
        /// <summary>
        /// Gets the row values.
        /// </summary>
        public string[] RowValues { get; private set; }
        /// <summary>
        /// Gets the unit.
        /// </summary>
        public string Unit { get; private set; }
    }
}
