/*
 * Declares the shape of a measurement's results: string-keyed scalar and array attribute groups,
 * plus collections of repeated attributes.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IMeasurementResults
    {
        IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ScalarResults { get; }
        IEnumerable<IRepeatedAttributesCollection> ResultCollections { get; }
        IReadOnlyDictionary<string, IEnumerable<IDriverAttribute>> ArrayResults { get; }
    }
}
