// Stand-in for the pin map reader. No pin map is loaded here, so it holds no connections.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// Holds the connections of the loaded pin map. No pin map is loaded, so there are none.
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
        public IEnumerable<IConnection> Connections => Enumerable.Empty<IConnection>();

        /// <summary>
        /// The full path of the pin map file; empty when none is loaded.
        /// </summary>
        public string PinMapFullFilePath => string.Empty;
    }
}
