// Stand-in for the driver layer's formatter of a measurement's results table: one group holding every scalar
// result.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Puts a measurement's scalar results into one group named after the measurement.
    /// </summary>
    public sealed class ResultsFormatter : IMeasurementResultsFormatter
    {
        private readonly string _groupName;
        private readonly List<string> _resultTags;

        /// <summary>
        /// Creates the formatter of the results with <paramref name="resultTags"/>.
        /// </summary>
        public ResultsFormatter(string groupName, IEnumerable<string> resultTags)
        {
            this._groupName = groupName;
            this._resultTags = resultTags.ToList();
        }

        /// <summary>
        /// Gets false: results that are not available are hidden.
        /// </summary>
        public bool ShowUnAvailableAttributes => false;

        /// <summary>
        /// Gets false: the results have no arrays.
        /// </summary>
        public bool UsePerformantDataGridForArrayResults => false;

        /// <summary>
        /// Returns none: the results have no repeated groups.
        /// </summary>
        public IEnumerable<string> GetSubgroups(string groupIdentifier)
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Returns none: the results have no repeated groups.
        /// </summary>
        public IEnumerable<(string attributeIdentifier, string attributeDisplayName)> GetAttributeIdentifierAndDisplayNamePairsForSubGroup(string subGroupIdentifier)
        {
            return Enumerable.Empty<(string, string)>();
        }

        /// <summary>
        /// Returns the one group of every result.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings()
        {
            return new Dictionary<string, IEnumerable<string>> { { this._groupName, this._resultTags } };
        }
    }
}
