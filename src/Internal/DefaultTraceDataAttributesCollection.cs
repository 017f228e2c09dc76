/*
 * Wraps a fixed, non-repeating list of trace data attributes so it can be used wherever a repeated
 * attribute collection is expected. The list never grows or shrinks: counts report zero, group and
 * index lookups return null or empty sequences, and every member that would create, add, delete,
 * duplicate or overwrite groups throws. The members that do work pass the call to each wrapped
 * attribute: querying values, querying authorship, checking state and resetting to defaults. Every
 * Collect member returns the same list whatever index it is given, so callers see one flat set of
 * leaf attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class DefaultTraceDataAttributesCollection : IRepeatedAttributesCollection
    {
        /// <summary>
        /// Enumerated again on each call, so a lazy sequence passed in is re-run every time a
        /// member walks it.
        /// </summary>
        readonly IEnumerable<IDriverAttribute> _dataAttributes;

        /// <summary>
        /// There is no null check; a null sequence fails only when a member first enumerates it.
        /// </summary>
        public DefaultTraceDataAttributesCollection(IEnumerable<IDriverAttribute> dataAttributes)
        {
            _dataAttributes = dataAttributes;
        }

        public AttributeCreationInfo AttributeCreationInfo { get; init; }

        public IEnumerable<IRepeatedAttributeGroup> RepeatedAttributeGroupsList
        {
            // Returns null, not an empty sequence, so a caller that enumerates this without a null
            // check throws.
            get { return null; }
        }

        public int Count
        {
            // Reports zero even when data attributes exist; the attributes are not counted as
            // groups.
            get { return 0; }
        }

        public string GroupName
        {
            get { return String.Empty; }
        }

        public IDriverAttribute IndexAttribute
        {
            // since we do not have any variable sized collections, index does not have a significance
            // destroyplot is invoked in a recursive manner, invoking this property causes a null exception
            get { return null; }
        }

        public bool HasChildRepeatedCollections
        {
            get { return false; }
        }

        public bool ResizePending
        {
            get { return false; }
        }

        public bool Viewable
        {
            // Only the first attribute decides the result; an empty list gives false. With [A
            // viewable, B hidden] this is true, and with [B hidden, A viewable] it is false.
            get { return _dataAttributes.Any() ? _dataAttributes.First().Viewable : false; }
        }

        /// <summary>
        /// Configure writes nothing to the driver; these attributes are only ever read.
        /// </summary>
        public void Configure(IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// queryAvailableAttributesOnly and collectionManager are ignored; every attribute is
        /// queried, and null is passed as its second argument.
        /// </summary>
        public void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
            foreach (var attribute in _dataAttributes)
            {
                attribute.Query(driverOperations, null);
            }
        }

        public void QueryUnvalidated(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        /// <summary>
        /// contextSpecificQueryAction is never called; each attribute runs its own QueryAuthorship
        /// against the driver.
        /// </summary>
        public void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _dataAttributes.ForEach(attribute => attribute.QueryAuthorship(driverOperations));
        }

        /// <summary>
        /// Only attributes and deviceCapabilities reach the wrapped attributes; collectionManager
        /// is not used.
        /// </summary>
        public void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            foreach (var attribute in _dataAttributes)
            {
                attribute.CheckState(attributes, deviceCapabilities);
            }
        }

        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities, IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// indices are ignored, so any index gives the same flat list.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectAttributes(IEnumerable<int> indices)
        {
            return _dataAttributes;
        }

        public IEnumerable<IDriverAttribute> CollectAttributesForCurrentIndex(bool includeCountAndIndexAttributes = false)
        {
            return _dataAttributes;
        }

        public Dictionary<string, IEnumerable<IDriverAttribute>> CollectAttributesByGroupForIndex(int index, bool includeCountandIndexAttributes)
        {
            // Returns null rather than an empty dictionary, like the other per-group lookups
            // below.
            return null;
        }

        public IEnumerable<IViewModelAttribute> CreateTableRowViewModelAttributes(IInstrument instrument, int row, bool includeUnAvailableAttributes = false)
        {
            return null;
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // The data attributes themselves are the synchronized attributes; there are no count
            // or index attributes to add.
            return _dataAttributes;
        }

        public List<IDriverAttribute> GetRepeatedAttributeGroupColumnForCurrentTag(string columnTagName)
        {
            return null;
        }

        public IDriverAttribute GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(string columnName, int index)
        {
            return (null);
        }

        /// <summary>
        /// Resets an attribute when it is hidden or when the flag is false. With the flag true,
        /// only hidden attributes are reset; with it false, all of them are.
        /// </summary>
        public void ResetAttributes(bool resetOnlyUnviewableAttributes)
        {
            foreach (var dataAttribute in _dataAttributes)
            {
                if ((dataAttribute.Viewable == false) ||
                    (resetOnlyUnviewableAttributes == false))
                {
                    dataAttribute.ResetValueToDefault();
                }
            }
        }

        public IEnumerable<IRepeatedAttributesCollection> GetRepeatedAttributeCollectionsForIndex(int index)
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public void ResetIndexAttributes()
        {
        }

        public void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        /// <summary>
        /// EmptyPlotManager uses this result to decide trace availability, so the whole list counts
        /// as leaf nodes.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectFirstOrDefaultLeafNodeAttributes()
        {
            return _dataAttributes;
        }

        public IEnumerable<IDriverAttribute> CollectLeafNodeAttributesForIndex(int index)
        {
            return _dataAttributes;
        }

        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault()
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> attributes)
        {
            // Compiles as IEnumerable<IAttribute> through interface covariance; the result is
            // always empty.
            return Enumerable.Empty<IDriverAttribute>();
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// The group-editing members here throw NotImplementedException, while the add, delete and
        /// overwrite members further down throw NotSupportedException. A caller that catches only
        /// one of these types will not catch the other.
        /// </summary>
        public void AddGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            throw new NotImplementedException();
        }

        public IRepeatedAttributeGroup CreateGroup()
        {
            throw new NotImplementedException();
        }

        public void RemoveGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            throw new NotImplementedException();
        }

        public IRepeatedAttributesCollection Duplicate()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always reports failure with a null out value, so callers create no count view model for
        /// this collection.
        /// </summary>
        public bool TryCreateViewModelAttributeForCountAttribute(IAttributeUpdateStrategy attributeUpdater, out IViewModelAttribute countViewModelAttribute)
        {
            countViewModelAttribute = null;
            return false;
        }

        public bool CanAddRepeatedAttributeGroup()
        {
            throw new NotSupportedException();
        }

        public void AddRepeatedAttributeGroup()
        {
            throw new NotSupportedException();
        }

        public void AddRepeatedAttributeGroup(IRepeatedAttributeGroup repeatedAttributeGroup, IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            throw new NotSupportedException("Creating repeated attribute groups is not supported for DefaultTraceDataAttributesCollection");
        }

        public bool CanDeleteRepeatedAttributeGroup(int index)
        {
            throw new NotSupportedException();
        }

        public void DeleteRepeatedAttributeGroup(int index)
        {
            throw new NotSupportedException();
        }

        public bool CanOverwrite()
        {
            throw new NotSupportedException();
        }

        public void Overwrite(IRepeatedAttributesCollection otherRepeatedAttributesCollection, IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            throw new NotSupportedException("Overwrite is not supported for DefaultTraceDataAttributesCollection");
        }
    }
}
