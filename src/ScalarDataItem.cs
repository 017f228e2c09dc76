namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     Represents a single scalar data item.
    /// </summary>
    public class ScalarDataItem : IScalarDataItem
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ScalarDataItem"/> class with the specified values, label, and units.
        ///     This will only be seen as a single value.
        /// </summary>
        /// <param name="label">The name of the scalar data item.</param>
        /// <param name="value">The data value stored in the scalar data item.</param>
        /// <param name="units">The units characterizing the scalar data item.</param>
        public ScalarDataItem(string label, string value, string units)
            : this(label, new[] { value }, units)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ScalarDataItem"/> class with the specified values, label, and units.
        ///     This will only be seen as a single value.
        /// </summary>
        /// <param name="label">The name of the scalar data item.</param>
        /// <param name="value">The data value stored in the scalar data item.</param>
        public ScalarDataItem(string label, string value)
            : this(label, value, string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ScalarDataItem"/> class with the specified values, label, and units.
        ///     This is for use with arrays that need to be displayed in their entirity.
        /// </summary>
        /// <param name="label">The name of the scalar data item.</param>
        /// <param name="values">The data values stored in the scalar data item.</param>
        /// <param name="units">The units characterizing the scalar data item.</param>
        public ScalarDataItem(string label, string[] values, string units)
        {
            // The values array is stored without a copy, and null arguments are not rejected.
            Label = label;
            Values = values;
            Units = units;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ScalarDataItem"/> class with the specified values, label, and units.
        ///     This is for use with arrays that need to be displayed in their entirity.
        /// </summary>
        /// <param name="label">The name of the scalar data item.</param>
        /// <param name="values">The data values stored in the scalar data item.</param>
        public ScalarDataItem(string label, string[] values)
            : this(label, values, string.Empty)
        {
        }

        /// <summary>
        ///     Gets the name of the <see cref="ScalarDataItem"/>.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        ///     Gets the data value stored in the <see cref="ScalarDataItem"/>.
        /// </summary>
        public string[] Values { get; private set; }

        /// <summary>
        ///     Gets the units characterizing the <see cref="ScalarDataItem"/>.
        /// </summary>
        public string Units { get; private set; }
    }
}
