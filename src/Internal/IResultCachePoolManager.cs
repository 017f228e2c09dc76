/*
 * Pools result caches per result container; GetFromPool receives a factory delegate for a new
 * cache. Caches are marked unused singly or all together, and the pool manager is disposable.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{

    internal interface IResultCachePoolManager : IDisposable
    {
        Func<IEnumerable<IResult>> GetInUseResults { get; }

        void MarkAllUnused();

        void MarkUnused(ResultCache resultCache);

        ResultCache GetFromPool(IResultContainer resultContainer, Func<ResultCache> createNewResultCache);
    }
}
