// Stand-in for the host's named-property bag carried by waveforms and spectra.
using System.Collections.Generic;

namespace NationalInstruments
{
    /// <summary>
    /// Holds extra named values that travel with a waveform.
    /// </summary>
    public sealed class ExtendedPropertyDictionary
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>
        /// Gets the value stored under a name.
        /// </summary>
        public object this[string key] => this.properties[key];

        /// <summary>
        /// Adds a value under a new name.
        /// </summary>
        public void Add(string key, object value)
        {
            this.properties.Add(key, value);
        }

        /// <summary>
        /// Tells whether a value is stored under the name.
        /// </summary>
        public bool Contains(string key)
        {
            return this.properties.ContainsKey(key);
        }
    }
}
