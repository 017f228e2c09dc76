/*
 * Extends attribute source management with queued adding and removing of repeated attribute groups
 * under a parent collection, lookups into those queues, a driver memento lock over chosen groups,
 * and observer registration.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IRepeatedAttributeSourceManager : IAttributeSourceManager
    {
        bool PendingUpdate { get; }
        void AddAttributeGroups(IEnumerable<IRepeatedAttributeGroup> repeatedAttributeGroup, IRepeatedAttributesCollection parentCollection);
        void RemoveAttributeGroups(IEnumerable<IRepeatedAttributeGroup> repeatedAttributeGroup, IRepeatedAttributesCollection parentCollection);
        IDisposable ObtainDriverMementoLockForGroups(IEnumerable<IRepeatedAttributeGroup> groups);

        /// <summary>
        /// The add-queue query takes no collection and returns attributes, while the two group
        /// queries below are each filtered by one parent collection.
        /// </summary>
        IEnumerable<IDriverAttribute> GetAllAttributesInAddQueue();
        IEnumerable<IRepeatedAttributeGroup> GetAllGroupsInAddQueueForCollection(IRepeatedAttributesCollection parentCollection);
        IEnumerable<IRepeatedAttributeGroup> GetAllGroupsInRemoveQueueForCollection(IRepeatedAttributesCollection parentCollection);

        void AddAttributeCollectionObserver(IAttributeSourceObserver attributeSourceObserver);
        void RemoveAttributeCollectionObserver(IAttributeSourceObserver attributeSourceObserver);
    }
}
