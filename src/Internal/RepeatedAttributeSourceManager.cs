/*
 * Mirrors repeated attribute groups between a model memento and a driver memento whose collections
 * sit at matching positions. Callers queue additions or removals with AddAttributeGroups and
 * RemoveAttributeGroups. HandleAddedAttributeSources and HandleRemovedAttributeSources later drain
 * those queues. They pair each queued group with its counterpart on the other side, apply both
 * changes and refresh layout-changing attributes. PendingUpdate and the GetAll methods inspect
 * queued work without dequeuing it, and the configuration-driven overrides do nothing because
 * these groups enter only through the queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Common;
using Newtonsoft.Json.Linq;
using IAttribute = NationalInstruments.InstrumentFramework.IAttribute;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedAttributeSourceManager : AttributeSourceManager<KeyValuePair<IRepeatedAttributesCollection,
			IEnumerable<IRepeatedAttributeGroup>>, IRepeatedAttributeGroup>, IRepeatedAttributeSourceManager
    {
        /// <summary>
        /// True while either queue still holds entries, meaning a Handle method has work left to
        /// drain.
        /// </summary>
        public bool PendingUpdate => !AddQueue.IsEmpty || !RemoveQueue.IsEmpty;

        /// <summary>
        /// Hides the base property and casts it, so the base memento must implement
        /// IInstrumentMemento or every access throws InvalidCastException.
        /// </summary>
        private new IInstrumentMemento ModelMemento => (IInstrumentMemento)base.ModelMemento;

        private new IInstrumentMemento DriverMemento => (IInstrumentMemento)base.DriverMemento;

        public override void AddAttributeSource(
            IConfigurationLexicon lexicon, JObject configuration)
        {
            // No op since the attribute groups are created in code
        }

        public override void ClearAddAndRemoveQueue()
        {
            // No op. Usually used by Custom Attribute Sources to un-queue created attribute sources
        }

        public override IEnumerable<IAttributeSource> HandleAddedAttributeSources()
        {
            var updatedAttributeSource = new List<IAttributeSource>();

            // Each entry pairs the collection the caller touched with the groups added to it. The
            // entry is removed as it is processed, so a second call finds nothing left.
            while (AddQueue.TryDequeue(out var attributeCollectionAndNewRepeatedAttributeGroupTuple))
            {
                // Resolves which side the key came from and finds the collection at the same
                // position on the other side.
                GetModelAndDriverCollection(attributeCollectionAndNewRepeatedAttributeGroupTuple.Key,
                    out var modelCollection, out var driverCollection);

                foreach (var repeatedAttributeGroup in attributeCollectionAndNewRepeatedAttributeGroupTuple.Value)
                {
                    IRepeatedAttributeGroup modelGroup;
                    IRepeatedAttributeGroup driverGroup;

                    // A key equal to the driver collection means the groups came through the
                    // driver session. The queued group is then kept as the driver group and a
                    // fresh model group is created to match it; otherwise the roles swap.
                    if (attributeCollectionAndNewRepeatedAttributeGroupTuple.Key.Equals(driverCollection))
                    {
                        driverGroup = repeatedAttributeGroup;
                        modelGroup = modelCollection.CreateGroup();
                    }
                    else
                    {
                        modelGroup = repeatedAttributeGroup;
                        driverGroup = driverCollection.CreateGroup();
                    }

                    // Both mementos receive one group of the pair, so the two collections grow
                    // together and stay index-aligned.
                    ModelMemento.AddRepeatedAttributeGroup(modelGroup, modelCollection);
                    DriverMemento.AddRepeatedAttributeGroup(driverGroup, driverCollection);

                    // Only the model-side group is reported to the caller, whichever side the
                    // addition came from.
                    updatedAttributeSource.Add(modelGroup);
                }
            }

            // Layout-changing attributes are refreshed once per call and only if at least one
            // group was processed; an empty queue returns an empty list with no memento updates.
            if (updatedAttributeSource.Count > 0)
            {
                DriverMemento.UpdateAttributesCausingLayoutChange();
                ModelMemento.UpdateAttributesCausingLayoutChange();
            }

            return updatedAttributeSource;
        }

        public override IEnumerable<IAttributeSource> HandleRemovedAttributeSources()
        {
            var updatedAttributeSource = new List<IAttributeSource>();

            // Same pairing as for additions, but the counterpart already exists, so it is located
            // by position rather than created.
            while (RemoveQueue.TryDequeue(out var attributeCollectionAndRemovedRepeatedAttributeGroupTuple))
            {
                GetModelAndDriverCollection(attributeCollectionAndRemovedRepeatedAttributeGroupTuple.Key,
                    out var modelCollection, out var driverCollection);

                foreach (var repeatedAttributeGroup in attributeCollectionAndRemovedRepeatedAttributeGroupTuple.Value)
                {
                    IRepeatedAttributeGroup modelGroup;
                    IRepeatedAttributeGroup driverGroup;
                    int index;

                    // The removed group's index is read on its own side and used on the other. For
                    // example, index 2 removed from the driver collection selects the third model
                    // group, which relies on the lists still being aligned.
                    if (attributeCollectionAndRemovedRepeatedAttributeGroupTuple.Key.Equals(driverCollection))
                    {
                        driverGroup = repeatedAttributeGroup;
                        index = driverCollection.GetRemovedGroupIndex(driverGroup);
                        modelGroup = modelCollection.RepeatedAttributeGroupsList.ElementAt(index);
                    }
                    else
                    {
                        modelGroup = repeatedAttributeGroup;
                        index = modelCollection.GetRemovedGroupIndex(modelGroup);
                        driverGroup = driverCollection.RepeatedAttributeGroupsList.ElementAt(index);
                    }

                    // Driver removal runs before model removal, and the model group is again the
                    // one reported.
                    DriverMemento.RemoveRepeatedAttributeGroup(driverGroup, driverCollection);
                    ModelMemento.RemoveRepeatedAttributeGroup(modelGroup, modelCollection);

                    updatedAttributeSource.Add(modelGroup);
                }
            }

            if (updatedAttributeSource.Count > 0)
            {
                DriverMemento.UpdateAttributesCausingLayoutChange();
                ModelMemento.UpdateAttributesCausingLayoutChange();
            }

            return updatedAttributeSource;
        }

        public override void RemoveAllSources()
        {
            // No op.  Usually used by Custom Attribute Sources to remove all attribute sources
        }

        /// <summary>
        /// Before queueing, the synchronized attributes of the new groups get the monitor-mode
        /// availability flag and read-only access added or removed. Which one happens depends on
        /// whether the driver memento is currently in Monitor mode.
        /// </summary>
        public void AddAttributeGroups(IEnumerable<IRepeatedAttributeGroup> repeatedAttributeGroups,
            IRepeatedAttributesCollection parentCollection)
        {
            var attributes = new List<IAttribute>();
            repeatedAttributeGroups.ForEach(group => attributes.AddRange(group.CollectSynchronizedAttributes()));

            var isMonitorMode = (DriverMemento.MonitorMode.CurrentValue == NationalInstruments.InstrumentFramework.Converters.MonitorMode.Monitor);
            AttributeInternalUtility.AddOrRemoveAvailabilityModifiers(attributes,
                AvailabilityModifierFlags.MonitorMode, isMonitorMode);
            AttributeInternalUtility.AddOrRemoveAccessModifiers(attributes,
                AttributeAccessModifier.ReadOnly, isMonitorMode);

            // The groups are stored as given and are not applied to either memento until
            // HandleAddedAttributeSources runs.
            AddQueue.Enqueue(
                new KeyValuePair<IRepeatedAttributesCollection, IEnumerable<IRepeatedAttributeGroup>>(parentCollection,
                    repeatedAttributeGroups));
        }

        public void RemoveAttributeGroups(IEnumerable<IRepeatedAttributeGroup> repeatedAttributeGroup,
			IRepeatedAttributesCollection parentCollection)
        {
            // Nothing is resolved here; the index lookup happens when
            // HandleRemovedAttributeSources drains the entry.
            RemoveQueue.Enqueue(
                new KeyValuePair<IRepeatedAttributesCollection, IEnumerable<IRepeatedAttributeGroup>>(parentCollection, repeatedAttributeGroup));
        }

        /// <summary>
        /// Takes one driver memento lock per group in enumeration order and bundles them, so a
        /// single Dispose releases all of them. An empty sequence yields an object that releases
        /// nothing.
        /// </summary>
        public IDisposable ObtainDriverMementoLockForGroups(IEnumerable<IRepeatedAttributeGroup> groups)
        {
            var groupVerifyLocks = new GroupVerifyLocks();
            foreach (var group in groups)
            {
                groupVerifyLocks.AddLock(ObtainDriverMementoLock(group));
            }

            return groupVerifyLocks;
        }

        /// <summary>
        /// Dispose releases the collected locks in the order they were added.
        /// </summary>
        private sealed class GroupVerifyLocks : IDisposable
        {
            private readonly List<IDisposable> _locks;

            public GroupVerifyLocks()
            {
                _locks = new List<IDisposable>();
            }

            public void AddLock(IDisposable disposableLock)
            {
                _locks.Add(disposableLock);
            }

            public void Dispose()
            {
                foreach (var groupLock in _locks)
                {
                    groupLock.Dispose();
                }
            }
        }

        public void AddAttributeCollectionObserver(IAttributeSourceObserver attributeSourceObserver)
        {
            AddAttributeSourceObserver(attributeSourceObserver);
        }

        public void RemoveAttributeCollectionObserver(IAttributeSourceObserver attributeSourceObserver)
        {
            RemoveAttributeSourceObserver(attributeSourceObserver);
        }

        /// <summary>
        /// Reads the add queue without dequeuing and flattens the synchronized attributes of every
        /// queued group, keeping only driver attributes.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAllAttributesInAddQueue()
        {
            var allAttributes = new List<IAttribute>();
            foreach (var tuple in AddQueue)
            {
                tuple.Value.ForEach(group => allAttributes.AddRange(group.CollectSynchronizedAttributes()));
            }

            return allAttributes.Where(attribute => attribute is IDriverAttribute)
                .Select(attribute => (IDriverAttribute)attribute).ToList();
        }

        /// <summary>
        /// Gathers groups, in queue order, from every queued entry whose key equals the collection,
        /// so separate AddAttributeGroups calls for one collection end up in one list.
        /// </summary>
        public IEnumerable<IRepeatedAttributeGroup> GetAllGroupsInAddQueueForCollection(
            IRepeatedAttributesCollection parentCollection)
        {
            var groupsInAddQueue = new List<IRepeatedAttributeGroup>();
            AddQueue.Where(kvp => kvp.Key.Equals(parentCollection))
                .ForEach(kvp => groupsInAddQueue.AddRange(kvp.Value));
            return groupsInAddQueue;
        }

        public IEnumerable<IRepeatedAttributeGroup> GetAllGroupsInRemoveQueueForCollection(
            IRepeatedAttributesCollection parentCollection)
        {
            var groupsInRemoveQueue = new List<IRepeatedAttributeGroup>();
            RemoveQueue.Where(kvp => kvp.Key.Equals(parentCollection))
                .ForEach(kvp => groupsInRemoveQueue.AddRange(kvp.Value));
            return groupsInRemoveQueue;
        }

        /// <summary>
        /// The collection must be in one of the two AllAttributeCollections lists. The driver list
        /// is searched first, and the index found on one side picks the collection at the same
        /// position on the other.
        /// </summary>
        private void GetModelAndDriverCollection(IRepeatedAttributesCollection collection,
            out IRepeatedAttributesCollection modelCollection, out IRepeatedAttributesCollection driverCollection)
        {
            int foundAt = ListHelper.IndexOf(DriverMemento.AllAttributeCollections, collection);
            if (foundAt == -1)
            {
                foundAt = ListHelper.IndexOf(ModelMemento.AllAttributeCollections, collection);
                modelCollection = collection;
                driverCollection = DriverMemento.AllAttributeCollections.ElementAt(foundAt);
            }
            else // The collection was found in the Driver collection(add/remove a group via driver session)
            {
                driverCollection = collection;
                modelCollection = ModelMemento.AllAttributeCollections.ElementAt(foundAt);
            }
        }
    }
}
