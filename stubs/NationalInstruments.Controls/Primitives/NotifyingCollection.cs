// Stand-in for the host control library's collection that reports its changes.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// A list that raises collection-changed notifications when items are added or removed.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class NotifyingCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Adds the items at the end, in order.
        /// </summary>
        public void AddItems(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }
    }
}
