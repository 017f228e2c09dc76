/*
 * Groups results as string-keyed scalar and array attribute lists plus repeated result
 * collections; Any reports whether results exist.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IMeasurementResults
    {
        IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ScalarResults { get; }
        IEnumerable<IRepeatedAttributesCollection> ResultCollections { get; }
        IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ArrayResults { get; }
        bool Any();
    }
}
