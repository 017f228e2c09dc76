// Stand-in for the host's dictionary helpers: AddRangeIfNew and RemoveKeysWhere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments
{
    /// <summary>
    /// Extension methods on dictionaries.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds each pair whose key is not in the dictionary yet; pairs with a key already present are skipped.
        /// </summary>
        public static void AddRangeIfNew<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var pair in pairs)
            {
                if (!dictionary.ContainsKey(pair.Key))
                {
                    dictionary.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Removes every entry whose key matches <paramref name="predicate"/>. The keys are chosen before any is removed.
        /// </summary>
        public static void RemoveKeysWhere<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, bool> predicate)
        {
            foreach (var key in dictionary.Keys.Where(predicate).ToList())
            {
                dictionary.Remove(key);
            }
        }
    }
}
