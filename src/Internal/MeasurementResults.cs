/*
 * Sorts a flat set of driver attributes into named groups, then splits the groups into scalar and
 * array dictionaries. The constructor asks the formatter for groupings, each a name with a list of
 * tags. It resolves every tag to the first result carrying that Tag. With no formatter or no
 * groupings, all results go under a single empty-string key. Any reports whether either dictionary
 * or the collections hold anything.
 */
using NationalInstruments.InstrumentFramework;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MeasurementResults : IMeasurementResults
    {
        public MeasurementResults(IEnumerable<IDriverAttribute> results, IEnumerable<IRepeatedAttributesCollection> resultCollections, IMeasurementResultsFormatter measurementResultsFormatter)
        {
            ResultCollections = resultCollections;
            var groupedResults = measurementResultsFormatter?.GetResultGroupings();
            Dictionary<string, IEnumerable<IDriverAttribute>> groupsAndResults = new Dictionary<string, IEnumerable<IDriverAttribute>>();
            if (groupedResults != null && groupedResults.Any())
            {
                // ToArray runs the tag lookups here in the constructor, not lazily later. A
                // grouped tag with no matching result makes First throw InvalidOperationException.
                groupsAndResults = (from x in groupedResults
                                    select new KeyValuePair<string, IEnumerable<IDriverAttribute>>(x.Key, x.Value
                                    .Select(tag => results.First(result => result.Tag == tag)
                                    ).ToArray())).ToDictionary(x => x.Key, y => y.Value);
            }
            else //ungrouped results include all results
            {
                groupsAndResults = new Dictionary<string, IEnumerable<IDriverAttribute>>() { { string.Empty, results } };
            }

            // The two filters are not exclusive. For example, a group holding one double array and
            // one scalar lands in both ScalarResults and ArrayResults.
            ScalarResults = groupsAndResults.Where(kvp => kvp.Value.Any(attribute => !(attribute is IArrayAttribute<double>))).ToDictionary(x => x.Key, x => x.Value);
            ArrayResults = groupsAndResults.Where(kvp => kvp.Value.Any(attribute => attribute is IArrayAttribute<double>)).ToDictionary(x => x.Key, x => x.Value);
        }

        public IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ScalarResults { get; }

        public IEnumerable<IRepeatedAttributesCollection> ResultCollections { get; }

        public IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ArrayResults { get; }

        public bool Any()
        {
            return ScalarResults.Any() || ArrayResults.Any() || ResultCollections.Any();
        }
    }
}
