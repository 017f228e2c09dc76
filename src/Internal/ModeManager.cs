/*
 * Queues mode add, remove and change requests as memento updaters and applies them later, when the
 * base manager asks for added or removed attribute sources. AddMode, ChangeMode and RemoveMode
 * only enqueue. HandleAddedAttributeSources drains the add queue, which holds both additions and
 * mode changes, and HandleRemovedAttributeSources drains the remove queue. Each updater is applied
 * to the model memento and then to the driver memento. PendingUpdate reports whether either queue
 * still holds requests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ModeManager : AttributeSourceManager<IMementoUpdater, Mode>, IModeManager
    {
        readonly IInstrument _instrument;

        public ModeManager(IInstrument instrument)
        {
            _instrument = instrument;
        }

        /// <summary>
        /// True from the moment a request is enqueued until a Handle call has drained its queue.
        /// </summary>
        public bool PendingUpdate => !AddQueue.IsEmpty || !RemoveQueue.IsEmpty;

        public override IEnumerable<IAttributeSource> HandleAddedAttributeSources()
        {
            return ProcessMementoUpdaterQueue(AddQueue);
        }

        public override IEnumerable<IAttributeSource> HandleRemovedAttributeSources()
        {
            return ProcessMementoUpdaterQueue(RemoveQueue);
        }

        private List<IAttributeSource> ProcessMementoUpdaterQueue(ConcurrentQueue<IMementoUpdater> queue)
        {
            var attributesSources = new List<IAttributeSource>();
            // Drains until TryDequeue finds the queue empty, so requests enqueued while this loop
            // runs are also applied in this pass. Only the model memento's result is collected:
            // the driver memento's result is discarded and null results are skipped.
            while (queue.TryDequeue(out var mementoUpdater))
            {
                // we need to take the return value of the method that applies the updater 
                // to add the source that is in the driver memento to the instrument memento
                var newAttributeSource = mementoUpdater.ApplyUpdate(_instrument, ModelMemento);
                mementoUpdater.ApplyUpdate(_instrument, DriverMemento);
                if (newAttributeSource != null)
                {
                    attributesSources.Add(newAttributeSource);
                }
            }

            return attributesSources;
        }

        public override void RemoveAllSources()
        {
            // Only enqueues a remove request for each mode; the modes stay in ModelSources until
            // the remove queue is handled.
            foreach (var mode in ModelSources.OfType<IMode>())
            {
                RemoveMode(mode.Name);
            }
        }

        public override void AddAttributeSource(
            IConfigurationLexicon lexicon,
            Newtonsoft.Json.Linq.JObject configuration)
        {
        }

        public override void ClearAddAndRemoveQueue()
        {
        }

        public void AddModeCollectionObserver(IAttributeSourceObserver attributeSourceObserver)
        {
            AddAttributeSourceObserver(attributeSourceObserver);
        }

        public void RemoveModeCollectionObserver(IAttributeSourceObserver attributeSourceObserver)
        {
            RemoveAttributeSourceObserver(attributeSourceObserver);
        }

        public void AddMode(string modeToAdd, string sfpOnlyAttributesExchangeConfiguration = "")
        {
            // Logged when the request is queued, before any updater has run.
            RFSigAnCeipLogger.LogPersonalityAdded(modeToAdd);
            var mementoUpdater = new ModeAddedHandler(modeToAdd, sfpOnlyAttributesExchangeConfiguration);
            AddQueue.Enqueue(mementoUpdater);
        }

        public void RemoveMode(string modeToRemove)
        {
            var mementoUpdater = new ModeRemovedHandler(modeToRemove);
            RemoveQueue.Enqueue(mementoUpdater);
        }

        public void ChangeMode(string newActiveMode)
        {
            var mementoUpdater = new ModeChangedHandler(newActiveMode);
            // A mode change goes on the add queue, so HandleAddedAttributeSources applies it in
            // first-in order together with pending additions.
            AddQueue.Enqueue(mementoUpdater);
        }

        public IDisposable ObtainAttributeSourceVerifyLock(IAttributeSource source)
        {
            return ObtainDriverMementoLock(source);
        }
    }
}
