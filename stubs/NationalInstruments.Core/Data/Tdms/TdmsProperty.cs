// Stand-in for the host TDMS library's property.
namespace NationalInstruments.Tdms
{
    /// <summary>
    /// A named, typed value attached to a TDMS object.
    /// </summary>
    public sealed class TdmsProperty
    {
        /// <summary>
        /// Creates a property.
        /// </summary>
        public TdmsProperty(string name, TdmsPropertyDataType dataType, object value)
        {
            this.Name = name;
            this.DataType = dataType;
            this.Value = value;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        internal string Name { get; }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        internal TdmsPropertyDataType DataType { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        internal object Value { get; }
    }
}
