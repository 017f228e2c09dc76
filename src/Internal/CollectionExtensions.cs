/*
 * Small extension helpers for taking the tail of a sequence, trimming a list from its end,
 * wrapping a sequence in an ObservableCollection and comparing two jagged arrays row by row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Restricted;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class CollectionExtensions
    {
        public static IEnumerable<T> TakeLast<T>(this IEnumerable<T> source, int n)
        { 
            // Count() walks the source once and Skip walks it again. For 5 items and n = 2 it
            // skips 3. When n exceeds the count, Math.Max keeps the skip at 0 and every item is
            // returned.
            return source.Skip(Math.Max(0, source.Count() - n));
        }
        
        /// <summary>
        /// Removes the last "count" items, so it needs count to be no more than Count.
        /// </summary>
        public static void RemoveFromEnd(this IList source, int count) 
            => source.RemoveRange(
                source.Count - count,
                count);
        
        /// <summary>
        /// Converts IEnumerable to ObservableCollection
        /// </summary>
        public static ObservableCollection<T> ToObservable<T>(this IEnumerable<T> source) 
            => new ObservableCollection<T>(source);
        
        public static bool IsSequenceEqual<T>(this T[][] first, T[][] second)
        {
            var isSequenceEqual = false;
            // Arrays with different row counts give false without comparing any row.
            if (first.Length == second.Length)
            {
                for (var i = 0; i < first.Length; i++)
                {
                    // Rows are compared element by element, and the loop stops at the first
                    // unequal pair so that false is kept.
                    isSequenceEqual = Enumerable.SequenceEqual(first[i], second[i]);
                    if (!isSequenceEqual)
                    {
                        break;
                    }
                }
            }
            return isSequenceEqual;
        }
    }
}
