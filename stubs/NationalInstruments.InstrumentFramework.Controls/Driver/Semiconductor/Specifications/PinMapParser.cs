// Stand-in for the pin map reader: holds the connections of the pin map the host loaded.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// Holds the connections of the loaded pin map; there are none until the host loads one.
    /// </summary>
    public sealed class PinMapParser
    {
        private PinMapParser()
        {
        }

        /// <summary>
        /// The pin map of the process.
        /// </summary>
        public static PinMapParser Instance { get; } = new PinMapParser();

        /// <summary>
        /// The connections of the pin map.
        /// </summary>
        public IEnumerable<IConnection> Connections { get; private set; } = Enumerable.Empty<IConnection>();

        /// <summary>
        /// The full path of the pin map file; empty when none is loaded.
        /// </summary>
        public string PinMapFullFilePath { get; private set; } = string.Empty;

        /// <summary>
        /// Loads the pin map of the file with its connections; an empty path with no connections unloads it.
        /// </summary>
        public void Load(string pinMapFullFilePath, IEnumerable<IConnection> connections)
        {
            this.PinMapFullFilePath = pinMapFullFilePath;
            this.Connections = connections.ToList();
        }
    }
}
