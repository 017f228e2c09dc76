// Stand-in for the host's enumerable helpers: ForEach, AddRange and the other sequence extensions the plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments
{
    /// <summary>
    /// Extension methods on sequences and collections.
    /// </summary>
    public static class EnumerableHelper
    {
        /// <summary>
        /// Calls <paramref name="action"/> for each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Calls <paramref name="action"/> for each item with its zero-based index, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in source)
            {
                action(item, index);
                index++;
            }
        }

        /// <summary>
        /// Adds each item to the collection, in order.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Returns a sequence that holds only <paramref name="item"/>.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            return new[] { item };
        }

        /// <summary>
        /// Returns the zero-based position of the first item equal to <paramref name="value"/>, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value)
        {
            var comparer = EqualityComparer<T>.Default;
            var index = 0;
            foreach (var item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Returns the smallest item, or <paramref name="defaultValue"/> when the sequence is empty.
        /// </summary>
        public static T MinOrDefault<T>(this IEnumerable<T> source, T defaultValue)
        {
            return source.Any() ? source.Min() : defaultValue;
        }

        /// <summary>
        /// Returns true when the sequence has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }
    }
}
