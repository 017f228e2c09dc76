// Stand-in for the host TDMS library's channel.
using System.Collections.Generic;

namespace NationalInstruments.Tdms
{
    /// <summary>
    /// A channel of a TDMS channel group: properties and raw data.
    /// </summary>
    public sealed class TdmsChannel
    {
        internal TdmsChannel(string name, TdmsDataType dataType)
        {
            this.Name = name;
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        internal string Name { get; }

        /// <summary>
        /// Gets the type of the raw data.
        /// </summary>
        internal TdmsDataType DataType { get; }

        /// <summary>
        /// Gets the properties in the order they were added.
        /// </summary>
        internal List<TdmsProperty> Properties { get; } = new List<TdmsProperty>();

        /// <summary>
        /// Gets the raw data appended so far.
        /// </summary>
        internal List<float> Data { get; } = new List<float>();

        /// <summary>
        /// Adds a property to the channel.
        /// </summary>
        public void AddProperty(TdmsProperty property)
        {
            this.Properties.Add(property);
        }

        /// <summary>
        /// Appends values to the raw data of the channel.
        /// </summary>
        public void AppendData(float[] data)
        {
            this.Data.AddRange(data);
        }
    }
}
