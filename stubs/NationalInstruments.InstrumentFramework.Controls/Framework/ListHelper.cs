// Stand-in for the host framework's list helpers.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Helpers for lists and sequences.
    /// </summary>
    public static class ListHelper
    {
        /// <summary>
        /// Gets the number of elements of the list.
        /// </summary>
        public static int GetLength(IList list)
        {
            return list.Count;
        }

        /// <summary>
        /// Gets the position of the item in the sequence, or -1 when it is absent.
        /// </summary>
        public static int IndexOf<T>(IEnumerable<T> sequence, T item)
        {
            return EnumerableHelper.IndexOf(sequence, item);
        }
    }
}
