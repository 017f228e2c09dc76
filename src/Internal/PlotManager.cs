/*
 * Manages the plot data of one repeated attributes collection created by the injected factory.
 * State checks, count queries, result queries, resets and the collection of synchronized
 * attributes are delegated to that collection. Plot specifications are found by walking the
 * collection's own groups and those of every child collection. Nothing is cached, so each read of
 * PlotSpecifications or AnyDataAttributeViewable walks the collections again.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PlotManager : IPlotManager
    {
        public PlotManager(IRepeatedCollectionWithPlotSpecificationGroupsFactory repeatedCollectionFactory)
        {
            DataAttributesCollection = repeatedCollectionFactory.CreateRepeatedCollectionWithPlotSpecificationGroups();
        }

        /// <summary>
        /// False when there are no plot specifications at all.
        /// </summary>
        public bool AnyDataAttributeViewable => PlotSpecifications.Any(x => x.DataAttribute.Viewable);

        public IRepeatedAttributesCollection DataAttributesCollection { get; }

        private IEnumerable<IPlotSpecificationGroup> PlotSpecificationGroups => GetAllPlotSpecificationGroups();

        public IEnumerable<IPlotSpecification> PlotSpecifications => PlotSpecificationGroups.SelectMany(x => x.PlotSpecifications);

        public void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            DataAttributesCollection.CheckState(attributes, collectionManager, deviceCapabilities);
        }

        public void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Refreshes only the count attributes; UpdateResults runs the full query, passing
            // true.
            DataAttributesCollection.QueryCountAttributes(driverOperations, collectionManager);
        }

        public void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            DataAttributesCollection.Query(driverOperations, true, collectionManager);
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return DataAttributesCollection.CollectSynchronizedAttributes();
        }

        public IEnumerable<IDriverAttribute> GetAttributesDeterminingTraceAvailability()
        {
            return PlotSpecifications.Select(x => x.DataAttribute);
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllCollections()
        {
            // The top-level collection comes first, followed by every child collection.
            var result = new List<IRepeatedAttributesCollection> { DataAttributesCollection };
            result.AddRange(DataAttributesCollection.GetAllChildCollections());
            return result;
        }

        public void Clear()
        {
            // Passes false to the collection's attribute reset.
            DataAttributesCollection.ResetAttributes(false);
        }

        public void ResetUIOnlyAttributes()
        {
            foreach (var plotSpecification in PlotSpecifications)
            {
                // Restores each plot's visibility attribute to its default and leaves the data
                // attributes untouched.
                plotSpecification.VisibilityAttribute.ResetValueToDefault();
            }
        }

        private IEnumerable<IPlotSpecificationGroup> GetAllPlotSpecificationGroups()
        {
            var plotSpecificationGroups = DataAttributesCollection.RepeatedAttributeGroupsList.ToList();
            var childCollections = DataAttributesCollection.GetAllChildCollections();
            plotSpecificationGroups.AddRange(childCollections.SelectMany(x => x.RepeatedAttributeGroupsList));
            // Groups that are not plot specification groups are dropped, so the collections may
            // mix group types.
            return plotSpecificationGroups.OfType<IPlotSpecificationGroup>();
        }
    }
}
