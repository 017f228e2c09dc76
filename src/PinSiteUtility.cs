namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.Core;
    using NationalInstruments.Core.IO;
    using NationalInstruments.Semiconductor.Specifications;


    /// <summary>
    /// A utility class to help manage Port/Site/Pin descriptions and mappings.
    /// </summary>
    public static class PinSiteUtility
    {
        #region Fields

        /// <summary>
        /// Only the first two matching connections are named in a display alias. Any others are
        /// only counted, in a "(+N more connections)" suffix.
        /// </summary>
        private const int MaxMultiplexedConnectionDisplayCount = 2;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a collection of key value pairs that represent the names and display aliases of the device's available ports.
        /// </summary>
        /// <param name="availablePorts"> the ports avilable on the device.</param>
        /// <param name="deviceName">The name of the device.</param>
        /// <param name="pinMapService">The pin map service; the aliases are pin and site aware while it is active.</param>
        /// <returns>A collection of key value pairs that represent the names and display aliases of the available ports.</returns>
        public static IDictionary<string, string> GetAvailablePortEnumValuePairs(string[] availablePorts, string deviceName, IPinMapService pinMapService)
        {
            // Defaults to the raw port names, so when pin-aware mode is off each port's alias is
            // simply its own name.
            var displayAliases = availablePorts;
            var dictionary = new Dictionary<string, string>();

            if (pinMapService.IsActive)
            {
                GetSitePinAwareDisplayStrings(availablePorts, deviceName, out displayAliases);
            }

            // Relies on displayAliases having the same length and order as availablePorts.
            // GetSitePinAwareDisplayStrings allocates exactly one entry per port.
            for (var i = 0; i < availablePorts.Length; i++)
            {
                // A port name that repeats in availablePorts goes through AddRangeIfNew instead of
                // Dictionary.Add, which would throw on a duplicate key.
                dictionary.AddRangeIfNew(new Dictionary<string,string>(){{availablePorts[i], displayAliases[i]}});
            }

            return dictionary;
        }

        /// <summary>
        /// Returns SParameterOrientation based on DeembeddingOrientation value from the connection.
        /// </summary>
        public static SParameterOrientation GetSParameterOrientationFromConnection(IConnection connection)
        {
            // Port1TowardsDUT is the result for a null connection, a null orientation and
            // PinTowardsDUT. Every other orientation value maps to Port2TowardsDUT.
            SParameterOrientation sparameterOrientation = SParameterOrientation.Port1TowardsDUT;
            if (connection != null)
            {
                if (connection.DeembeddingOrientation != null)
                {
                    if (connection.DeembeddingOrientation == DeembeddingOrientation.PinTowardsDUT)
                    {
                        sparameterOrientation = SParameterOrientation.Port1TowardsDUT;
                    }
                    else
                    {
                        sparameterOrientation = SParameterOrientation.Port2TowardsDUT;
                    }
                }
            }
            return sparameterOrientation;
        }

        /// <summary>
        /// Creates the display alias for connections.
        /// </summary>
        public static string CreateDisplayAliasForConnections(IEnumerable<string> aliases)
        {
            // The aliases are materialized once, so the count and the indexing below see the same
            // sequence. Example: ["A","B","C","D"] gives "A or B (+2 more connections)". A single
            // alias is returned unchanged, and an empty input gives an empty string.
            var displayStrings = aliases.ToArray();
            var displayCount = displayStrings.Length;
            var finalDisplayStringsCount = Math.Min(displayCount, MaxMultiplexedConnectionDisplayCount);
            var finalDisplayString = string.Empty;
            for (var i = 0; i < finalDisplayStringsCount; i++)
            {
                finalDisplayString += displayStrings[i];
                if (i != finalDisplayStringsCount - 1)
                {
                    finalDisplayString += " or ";
                }
            }
            var moreConnectionsCount = displayCount - MaxMultiplexedConnectionDisplayCount;
            if (moreConnectionsCount > 0)
            {
                finalDisplayString += " (+" + moreConnectionsCount + " more connections)";
            }
            return finalDisplayString;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Produces one display string per port, in port order. A port with no matching connection
        /// keeps its own name.
        /// </summary>
        private static void GetSitePinAwareDisplayStrings(string[] ports,string deviceName, out string[] displayStrings)
        {
            displayStrings = new string[ports.Length];
            for(var i = 0; i <ports.Length; i++)
            {
                var matchingConnections = GetConnectionsMatchingPortAndInstrumentName(ports[i], deviceName);
                if (matchingConnections.Count() == 0)
                {
                    displayStrings[i] = ports[i];
                }
                else
                {
                    var displayAliases = matchingConnections.Select(matchingConnection => CreateSitePinAliasForConnection(matchingConnection));
                    displayStrings[i] = CreateDisplayAliasForConnections(displayAliases);
                }
            }
        }

        /// <summary>
        /// Gets the connections matching port and instrument name.
        /// </summary>
        public static IEnumerable<IConnection> GetConnectionsMatchingPortAndInstrumentName(string portName,string instrumentName)
        {
            var connections = new List<IConnection>();
            // When the pin/site aware view preference is off, the list is always empty, so every
            // port falls back to its own name.
            if (PinSiteAwarePreferences.IsPinSiteAwareViewEnabled)
            {
                // A connection matches only when both the instrument resource name and the channel
                // are equal under string.Equals, which is ordinal and case-sensitive.
                connections.AddRange(PinMapParser.Instance.Connections.Where(connection => instrumentName.Equals(connection.Instrument.GetResourceName()) &&
                                                                                           portName.Equals(connection.Channel)));
            }
            return connections;
        }

        /// <summary>
        /// Creates a table name in the following format "PinName_siteN".
        /// When table names are created using this utility and passed to a user, it will create a unique table name
        /// That aligns with the PE table naming schema. 
        /// </summary>
        public static string CreateDeembeddingTableNameWithSFPNamingScheme(string pin, string site)
        {
            // Example: pin "RFIn" and site "0" give "RFIn_site0".
            return pin + "_" + "site" + site;
        }

        /// <summary>
        /// Creates the site pin alias for connection.
        /// </summary>
        public static string CreateSitePinAliasForConnection(IConnection connection)
        {
            // Example: sites [0,1] with pin "RFIn" give "Sites 0,1 : RFIn". A single site [2]
            // gives "Site 2 : RFIn".
            return string.Concat((connection.SiteNumbers.Length > 1 ? "Sites " : "Site ") + string.Join(",", connection.SiteNumbers), " : ", connection.Pin.Name);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// return the OS-specific full path.
        /// </summary>
        public static string GetDeembeddingFullFilePath(string deembeddingFilePath)
        {
            // A null or empty path yields an empty string rather than an exception.
            if (string.IsNullOrEmpty(deembeddingFilePath))
            {
                return string.Empty;
            }
            if (LongPath.IsPathRooted(deembeddingFilePath))
            {
                return LongPath.GetFullPath(deembeddingFilePath);
            }
            // Relative paths are resolved against the directory that holds the pin map file.
            var pinMapFilePath = PinMapParser.Instance.PinMapFullFilePath;
            var pinMapDirectory = LongPath.GetDirectoryName(pinMapFilePath);
            // GetDirectoryName returns null or empty for a root path such as "C:\", so the root
            // itself becomes the base directory.
            if (string.IsNullOrEmpty(pinMapDirectory))
            {
                pinMapDirectory = LongPath.GetPathRoot(pinMapFilePath);
            }
            return LongPath.GetFullPath(LongPath.Combine(pinMapDirectory, deembeddingFilePath));
        }

        #endregion
    }
}
