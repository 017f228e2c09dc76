/*
 * Supplies a formatter with nothing to format: no subgroups, no identifier/display-name pairs and
 * no result groupings. The performant grid and unavailable attributes are both turned off.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public sealed class DefaultMeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        public bool UsePerformantDataGridForArrayResults => false;

        public bool ShowUnAvailableAttributes => false;

        public IEnumerable<string> GetSubgroups(string groupIdentifier)
        {
            return Enumerable.Empty<string>();
        }

        public IEnumerable<(string, string)> GetAttributeIdentifierAndDisplayNamePairsForSubGroup(string subGroupIdentifier)
        {
            return Enumerable.Empty<(string, string)>();
        }

        /// <summary>
        /// Returns a new empty dictionary on each call.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings()
        {
            return new Dictionary<string, IEnumerable<string>>();
        }
    }
}
