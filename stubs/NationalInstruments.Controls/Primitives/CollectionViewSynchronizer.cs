// Stand-in for the host control library's helper that mirrors one collection into another.
using System;
using System.Collections;
using System.Collections.Specialized;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Keeps a target list equal to a source collection, passing each item through an optional
    /// converter, and follows the source's change notifications.
    /// </summary>
    public class CollectionViewSynchronizer
    {
        private IEnumerable sourceCollection;

        /// <summary>
        /// Gets or sets the list that receives the converted items.
        /// </summary>
        public IList TargetCollection { get; set; }

        /// <summary>
        /// Gets or sets the converter applied to each source item; without one, items are copied as they are.
        /// </summary>
        public Func<object, object> ItemConverter { get; set; }

        /// <summary>
        /// Gets or sets the collection to mirror; setting it refills the target.
        /// </summary>
        public IEnumerable SourceCollection
        {
            get
            {
                return this.sourceCollection;
            }

            set
            {
                if (this.sourceCollection is INotifyCollectionChanged oldSource)
                {
                    oldSource.CollectionChanged -= this.OnSourceCollectionChanged;
                }

                this.sourceCollection = value;
                if (this.sourceCollection is INotifyCollectionChanged newSource)
                {
                    newSource.CollectionChanged += this.OnSourceCollectionChanged;
                }

                this.Refill();
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    this.TargetCollection.Insert(e.NewStartingIndex + i, this.Convert(e.NewItems[i]));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0)
            {
                for (int i = 0; i < e.OldItems.Count; i++)
                {
                    this.TargetCollection.RemoveAt(e.OldStartingIndex);
                }
            }
            else
            {
                this.Refill();
            }
        }

        private void Refill()
        {
            this.TargetCollection.Clear();
            if (this.sourceCollection != null)
            {
                foreach (object item in this.sourceCollection)
                {
                    this.TargetCollection.Add(this.Convert(item));
                }
            }
        }

        private object Convert(object item)
        {
            return this.ItemConverter != null ? this.ItemConverter(item) : item;
        }
    }
}
