/*
 * A plot manager that has no plot specifications and only drives a data attribute collection. The
 * caller supplies that collection or builds a DefaultTraceDataAttributesCollection from a plain
 * list. Each member forwards to the collection. Query reads only count attributes, UpdateResults
 * reads values, Clear resets every attribute to default, and ResetUIOnlyAttributes resets index
 * attributes. With the default collection, the count and index calls do nothing, so UpdateResults
 * is the only call that reads values from the driver.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class EmptyPlotManager : IPlotManager
    {
        public EmptyPlotManager(IEnumerable<IDriverAttribute> dataAttributes)
        {
            DataAttributesCollection = new DefaultTraceDataAttributesCollection(dataAttributes);
        }
        
        public EmptyPlotManager(IRepeatedAttributesCollection dataAttributesCollection)
        {
            DataAttributesCollection = dataAttributesCollection;
        }

        public bool AnyDataAttributeViewable
        {
            // True if any leaf attribute is viewable. This differs from
            // DefaultTraceDataAttributesCollection.Viewable, which looks only at the first one:
            // for [hidden, viewable], this gives true and that property gives false.
            get { return GetAttributesDeterminingTraceAvailability().Any(x => x.Viewable); }
        }

        public IRepeatedAttributesCollection DataAttributesCollection { get; }

        public IEnumerable<IPlotSpecification> PlotSpecifications
        {
            get { return Enumerable.Empty<IPlotSpecification>(); }
        }

        public void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            DataAttributesCollection.CheckState(attributes, collectionManager, deviceCapabilities);
        }

        public void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // This reads only count attributes; with the default collection it does nothing.
            DataAttributesCollection.QueryCountAttributes(driverOperations, collectionManager);
        }

        public void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // The true flag asks for available attributes only;
            // DefaultTraceDataAttributesCollection ignores the flag and queries every attribute.
            DataAttributesCollection.Query(driverOperations, true, collectionManager);
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return DataAttributesCollection.CollectSynchronizedAttributes();
        }

        public IEnumerable<IDriverAttribute> GetAttributesDeterminingTraceAvailability()
        {
            return DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes();
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllCollections()
        {
            // Child collections come first and the managed collection comes last; with the default
            // collection the list holds only that collection.
            var collectionList = DataAttributesCollection.GetAllChildCollections().ToList();
            collectionList.Add(DataAttributesCollection);
            return collectionList;
        }

        public void Clear()
        {
            // false means hidden and viewable attributes are both reset.
            DataAttributesCollection.ResetAttributes(false);
        }

        public void ResetUIOnlyAttributes()
        {
            DataAttributesCollection.ResetIndexAttributes();
        }
    }
}
