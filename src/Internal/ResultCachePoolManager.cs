/*
 * Pools ResultCache objects per IResult and tracks which are in use, so a result's view can be
 * handed out again after being marked unused instead of being rebuilt. Dispose disposes every
 * pooled cache, whether in use or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultCachePoolManager : IResultCachePoolManager, IDisposable
    {
        private readonly IDictionary<IResult, HashSet<ResultCache>> _resultCachePool;
        private readonly HashSet<ResultCache> _inUseResultsCache;

        public ResultCachePoolManager()
        {
            _resultCachePool = new Dictionary<IResult, HashSet<ResultCache>>();
            _inUseResultsCache = new HashSet<ResultCache>();
        }

        /// <summary>
        /// Returns a function rather than a snapshot, so each invocation reflects the in-use set at
        /// that moment.
        /// </summary>
        public Func<IEnumerable<IResult>> GetInUseResults => () =>
            _inUseResultsCache.Select(resultCache => resultCache.Result);

        /// <summary>
        /// Frees every cache for reuse without removing any from the pool.
        /// </summary>
        public void MarkAllUnused()
        {
            _inUseResultsCache.Clear();
        }

        public void MarkUnused(ResultCache resultCache)
        {
            if (resultCache == null)
            {
                return;
            }

            _inUseResultsCache.Remove(resultCache);
        }

        /// <summary>
        /// A free cache for the same result is reused and re-initialized. With caches A in use and
        /// B free, B is returned; otherwise the factory builds a cache, which is pooled and marked
        /// in use but not re-initialized.
        /// </summary>
        public ResultCache GetFromPool(IResultContainer resultContainer, Func<ResultCache> createNewResultCache)
        {
            if (_resultCachePool.TryGetValue(resultContainer.GetResult(), out var resultCachePool))
            {
                var resultCache = resultCachePool.Except(_inUseResultsCache).FirstOrDefault();

                if (resultCache != null)
                {
                    resultCache.InitializeView(resultContainer);
                    _inUseResultsCache.Add(resultCache);
                    return resultCache;
                }
            }

            resultCachePool = resultCachePool ?? new HashSet<ResultCache>();
            var newCachedResultsUi = createNewResultCache.Invoke();
            resultCachePool.Add(newCachedResultsUi);
            _inUseResultsCache.Add(newCachedResultsUi);
            _resultCachePool[resultContainer.GetResult()] = resultCachePool;

            return newCachedResultsUi;
        }

        public void Dispose()
        {
            foreach (var kvp in _resultCachePool)
            {
                kvp.Value.ForEach(x => x.Dispose());
            }
        }
    }
}
