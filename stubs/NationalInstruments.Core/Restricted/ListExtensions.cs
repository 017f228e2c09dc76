// Stand-in for the host's list helpers: RemoveRange on a non-generic IList.
using System.Collections;

namespace NationalInstruments.Restricted
{
    /// <summary>
    /// Extension methods on non-generic lists.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Removes <paramref name="count"/> items starting at <paramref name="index"/>.
        /// </summary>
        public static void RemoveRange(this IList list, int index, int count)
        {
            for (var i = 0; i < count; i++)
            {
                list.RemoveAt(index);
            }
        }
    }
}
