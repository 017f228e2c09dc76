// Stand-in for the host framework's base manager of attribute sources added and removed at run time.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NationalInstruments.Core;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds the queues of requested changes, the sources in the model and the observers; derived classes apply the queues.
    /// </summary>
    /// <typeparam name="TQueueItem">The type of a queued request.</typeparam>
    /// <typeparam name="TSource">The type of the managed sources.</typeparam>
    public abstract class AttributeSourceManager<TQueueItem, TSource> : IAttributeSourceManager
        where TSource : IAttributeSource
    {
        private readonly List<IAttributeSourceObserver> observers = new List<IAttributeSourceObserver>();
        private readonly List<TSource> modelSources = new List<TSource>();
        private readonly ConcurrentDictionary<IAttributeSource, object> driverMementoLocks = new ConcurrentDictionary<IAttributeSource, object>();

        /// <summary>
        /// Gets the memento of the model.
        /// </summary>
        public IInstrumentMemento ModelMemento { get; private set; }

        /// <summary>
        /// Gets the memento that mirrors the driver.
        /// </summary>
        public IInstrumentMemento DriverMemento { get; private set; }

        /// <summary>
        /// Gets the queued additions.
        /// </summary>
        protected ConcurrentQueue<TQueueItem> AddQueue { get; } = new ConcurrentQueue<TQueueItem>();

        /// <summary>
        /// Gets the queued removals.
        /// </summary>
        protected ConcurrentQueue<TQueueItem> RemoveQueue { get; } = new ConcurrentQueue<TQueueItem>();

        /// <summary>
        /// Gets the sources in the model.
        /// </summary>
        protected IEnumerable<TSource> ModelSources => this.modelSources;

        /// <inheritdoc/>
        public void AttachMementos(IInstrumentMemento modelMemento, IInstrumentMemento driverMemento)
        {
            this.ModelMemento = modelMemento;
            this.DriverMemento = driverMemento;
        }

        /// <inheritdoc/>
        public void UpdateAttributeSources()
        {
            var added = this.HandleAddedAttributeSources().ToList();
            var removed = this.HandleRemovedAttributeSources().ToList();
            this.modelSources.AddRange(added.OfType<TSource>().Where(source => !this.modelSources.Contains(source)));
            this.modelSources.RemoveAll(source => removed.Contains(source));
            if (added.Count > 0 || removed.Count > 0)
            {
                foreach (var observer in this.observers.ToList())
                {
                    observer.OnAttributeSourcesChanged(added, removed);
                }
            }
        }

        /// <inheritdoc/>
        public abstract IEnumerable<IAttributeSource> HandleAddedAttributeSources();

        /// <inheritdoc/>
        public abstract IEnumerable<IAttributeSource> HandleRemovedAttributeSources();

        /// <inheritdoc/>
        public abstract void RemoveAllSources();

        /// <inheritdoc/>
        public abstract void AddAttributeSource(IConfigurationLexicon lexicon, JObject configuration);

        /// <inheritdoc/>
        public abstract void ClearAddAndRemoveQueue();

        /// <summary>
        /// Adds an observer.
        /// </summary>
        protected void AddAttributeSourceObserver(IAttributeSourceObserver observer)
        {
            this.observers.Add(observer);
        }

        /// <summary>
        /// Removes an observer.
        /// </summary>
        protected void RemoveAttributeSourceObserver(IAttributeSourceObserver observer)
        {
            this.observers.Remove(observer);
        }

        /// <summary>
        /// Takes the driver memento lock of the source; disposing the result releases it on the same thread.
        /// </summary>
        protected IDisposable ObtainDriverMementoLock(IAttributeSource source)
        {
            var sourceLock = this.driverMementoLocks.GetOrAdd(source, _ => new object());
            Monitor.Enter(sourceLock);
            return new DisposeAction(() => Monitor.Exit(sourceLock));
        }
    }
}
