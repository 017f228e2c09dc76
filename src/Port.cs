using NationalInstruments.InstrumentFramework.RFSigAn;
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System;
    /// <summary>
    /// A structure that represents the name and display alias for a port on an RFSigAn instrument.
    /// </summary>
    public struct Port
    {
        /// <summary>
        /// Initializes a new instance of the Port class.
        /// </summary>
        /// <param name="portName">The name of the Port on the RFSigAn instruments</param>
        public Port(string portName) : this(portName, portName, string.Empty,
                                            string.Empty, SParameterOrientation.Port1TowardsDUT,
                                            PortConnectionType.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Port class.
        /// </summary>
        /// <param name="portName">The name of the Port on the RFSigAn instrument</param>
        /// <param name="sitePinAlias">Alias for the Pin and Site mappings for the particular port</param>
        /// <param name="deembeddingFilePath">Absolute FilePath for the corresponding table</param>
        /// <param name="deembeddingTableName">Name of the deembedding table corresponding to the pin/site connection</param>
        /// <param name="deembeddingOrientation">Orientation of the pin corresponding to the deembedding file</param>
        /// <param name="portConnectionType">The type of connection being made to this port</param>
        public Port(string portName, string sitePinAlias, string deembeddingFilePath, string deembeddingTableName,
                    SParameterOrientation deembeddingOrientation, PortConnectionType portConnectionType)
        {
            // Every member is get-only and set only here, so a Port never changes after
            // construction. The one-argument constructor uses the name as its own alias, leaves
            // the file path and table name empty, and uses Port1TowardsDUT with
            // PortConnectionType.None.
            PortName = portName;
            DisplayAlias = sitePinAlias;
            DeembeddingFilePath = deembeddingFilePath;
            DeembeddingTableName = deembeddingTableName;
            DeembeddingOrientation = deembeddingOrientation;
            PortConnectionType = portConnectionType;
        }
        /// <summary>
        /// Gets the port name defined in Semiconductor Site Configuration.
        /// </summary>
        public string PortName { get; }

        /// <summary>
        /// The display alias of the port which includes Pin/Site Mapping and the Deembedding file if present.
        /// </summary>
        public string DisplayAlias { get; }

        /// <summary>
        /// Deembedding File Path corresponding to the PinMap Site mapping.
        /// </summary>
        public string DeembeddingFilePath { get; }

        /// <summary>
        /// Deembedding Table name corresponding to the deembedding file path and the PinMap Site mapping.
        /// </summary>
        public string DeembeddingTableName { get; }

        /// <summary>
        /// Deembedding orientation corresponding to the deembedding file and the PinMap Site mapping.
        /// </summary>
        public SParameterOrientation DeembeddingOrientation { get; }

        /// <summary>
        /// The Port Connection Type.
        /// </summary>
        public PortConnectionType PortConnectionType { get; }

        /// <summary>
        /// Returns a string representation of the Port struct.
        /// </summary>
        public override string ToString()
        {
            // Returns PortName rather than DisplayAlias, so code that formats a Port as text shows
            // the raw port name.
            return PortName;
        }
    }
}
