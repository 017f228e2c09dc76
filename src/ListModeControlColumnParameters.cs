namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Describes one column of the list mode control: the double array attribute it edits, the
    /// values used to fill new rows and the minimum width of the column.
    /// </summary>
    public class ListModeControlColumnParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListModeControlColumnParameters"/> class
        /// for a column without a minimum width.
        /// </summary>
        /// <param name="doubleArrayAttribute">The attribute whose elements make up the column.</param>
        /// <param name="defaultValues">The values used to fill new rows; the first one is used.</param>
        public ListModeControlColumnParameters(DoubleArrayAttribute doubleArrayAttribute, double[] defaultValues)
            : this(doubleArrayAttribute, defaultValues, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListModeControlColumnParameters"/> class.
        /// </summary>
        /// <param name="doubleArrayAttribute">The attribute whose elements make up the column.</param>
        /// <param name="defaultValues">The values used to fill new rows; the first one is used.</param>
        /// <param name="columnMinWidth">The minimum width of the column when the list mode control is shown.</param>
        public ListModeControlColumnParameters(DoubleArrayAttribute doubleArrayAttribute, double[] defaultValues, double columnMinWidth)
        {
            DoubleArrayAttribute = doubleArrayAttribute;
            DefaultValues = defaultValues;
            ColumnMinWidth = columnMinWidth;
        }

        /// <summary>
        /// Gets the attribute whose elements make up the column.
        /// </summary>
        public DoubleArrayAttribute DoubleArrayAttribute { get; }

        /// <summary>
        /// Gets the values used to fill new rows of the column.
        /// </summary>
        public double[] DefaultValues { get; }

        /// <summary>
        /// Gets the minimum width of the column.
        /// </summary>
        public double ColumnMinWidth { get; }
    }
}
