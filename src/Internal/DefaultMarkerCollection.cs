/*
 * Stands in as an empty marker collection. It reports zero items, no group name and no attributes,
 * and treats driver queries, configuration and resets as no-ops. It throws NotSupportedException
 * for every member that would add, remove, duplicate or overwrite groups, and for the members that
 * ask whether such edits are allowed. Apart from AttributeCreationInfo it holds no state, so every
 * instance behaves the same. Empty results come in two forms: some members return null and others
 * a fresh empty collection, so callers must handle both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class DefaultMarkerCollection : IMarkerCollection, IRepeatedAttributesCollection
    {
        /// <summary>
        /// Init-only, so it is set in an object initializer and fixed afterwards; no other member
        /// of this class reads it.
        /// </summary>
        public AttributeCreationInfo AttributeCreationInfo { get; init; }

        /// <summary>
        /// This is null rather than an empty sequence even though Count is 0, so iterating it
        /// without a null check throws NullReferenceException.
        /// </summary>
        public IEnumerable<IRepeatedAttributeGroup> RepeatedAttributeGroupsList => null;

        public int Count => 0;

        public string GroupName => string.Empty;

        /// <summary>
        /// Every attribute accessor here, from IndexAttribute through PeakExcursionAttribute,
        /// returns null, so there is no marker attribute to bind or query.
        /// </summary>
        public IDriverAttribute IndexAttribute => null;

        public IArrayAttribute<bool> MarkersAvailableAttribute => null;

        public IDriverAttribute PeakThresholdEnabledAttribute => null;

        public IDriverAttribute PeakThresholdAttribute => null;

        public IDriverAttribute PeakExcursionEnabledAttribute => null;

        public IDriverAttribute PeakExcursionAttribute => null;

        /// <summary>
        /// Reports no child collections, no pending resize, and not viewable.
        /// </summary>
        public bool HasChildRepeatedCollections => false;

        public bool ResizePending => false;

        public bool Viewable => false;

        /// <summary>
        /// Group editing throws instead of being ignored, so the set of groups can never change.
        /// </summary>
        public void AddGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            throw new NotSupportedException();
        }

        public IRepeatedAttributeGroup CreateGroup()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Configure, the Query methods, CheckState and CheckForConfigure make no driver calls.
        /// </summary>
        public void Configure(IDriverOperations driverOperations)
        {
        }

        public void RemoveGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            throw new NotSupportedException();
        }

        public IRepeatedAttributesCollection Duplicate()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Follows the Try pattern's not-found result: false with a null out value.
        /// </summary>
        public bool TryCreateViewModelAttributeForCountAttribute(IAttributeUpdateStrategy attributeUpdater, out IViewModelAttribute countViewModelAttribute)
        {
            countViewModelAttribute = null;
            return false;
        }

        public void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        public void QueryUnvalidated(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        public void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        public void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
        }

        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities, IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Returns null whatever indices are passed, not an empty sequence.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectAttributes(IEnumerable<int> indices)
        {
            return null;
        }

        public IEnumerable<IDriverAttribute> CollectAttributesForCurrentIndex(bool includeCountAndIndexAttributes)
        {
            return null;
        }

        public IEnumerable<IViewModelAttribute> CreateTableRowViewModelAttributes(IInstrument instrument, int row, bool includeUnAvailableAttributes = false)
        {
            return null;
        }

        /// <summary>
        /// Returns a new empty list on each call; List&lt;IDriverAttribute&gt; passes as
        /// IEnumerable&lt;IAttribute&gt; through covariance.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IDriverAttribute>();
        }

        public List<IDriverAttribute> GetRepeatedAttributeGroupColumnForCurrentTag(string columnTagName)
        {
            return null;
        }

        public IDriverAttribute GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(string columnName, int index)
        {
            return null;
        }

        /// <summary>
        /// These per-marker lookups return null for any activeMarkerIndex, since no marker exists.
        /// </summary>
        public IEnumAttribute<MarkerPeakSearch> GetPeakSearchAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IEnumAttribute<long> GetTypeAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IDoubleAttribute GetXLocationAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IDoubleAttribute GetYLocationAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IEnumAttribute<long> GetTraceAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IEnumAttribute<long> GetReferenceMarkerAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public IBooleanAttribute GetFixedReferenceDeltaAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return null;
        }

        public void QueryResults(IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Empty but not null, so a marker table built from this has no rows.
        /// </summary>
        public IEnumerable<ITableRowViewModel> CreateMarkerTableRowViewModels(IInstrument instrument)
        {
            return new List<ITableRowViewModel>();
        }

        public IEnumerable<int> GetEnabledMarkerIndicesForMarkerTrace(long associatedMarkerTrace)
        {
            return Enumerable.Empty<int>();
        }

        public void ResetAttributes(bool resetOnlyUnavailableAttributes)
        {
        }

        /// <summary>
        /// Null rather than an empty dictionary, for any index and flag.
        /// </summary>
        public Dictionary<string, IEnumerable<IDriverAttribute>> CollectAttributesByGroupForIndex(int index, bool includeCountandIndexAttributes)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 even though Count is 0, so this index points at no existing marker.
        /// </summary>
        public int GetDefaultMarkerIndexForMarkerTrace(long associatedMarkerTrace)
        {
            return 0;
        }

        public IEnumerable<IRepeatedAttributesCollection> GetRepeatedAttributeCollectionsForIndex(int index)
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// The Can* queries throw instead of returning false, so callers cannot use them to probe
        /// whether editing is allowed.
        /// </summary>
        public bool CanAddRepeatedAttributeGroup()
        {
            throw new NotSupportedException();
        }

        public void AddRepeatedAttributeGroup()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only this overload and Overwrite give a message naming the class; the other unsupported
        /// members throw with the default message.
        /// </summary>
        public void AddRepeatedAttributeGroup(IRepeatedAttributeGroup repeatedAttributeGroup, IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            throw new NotSupportedException("Creating repeated attribute groups is not supported for DefaultMarkerCollection");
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
            throw new NotSupportedException("Overwrite is not supported for DefaultMarkerCollection");
        }

        /// <summary>
        /// There is no index or count to reset or query, so these do nothing.
        /// </summary>
        public void ResetIndexAttributes()
        {
        }

        public void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
        }

        /// <summary>
        /// Returns null, whereas CollectLeafNodeAttributesForIndex returns an empty sequence.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectFirstOrDefaultLeafNodeAttributes()
        {
            return null;
        }

        public IEnumerable<IDriverAttribute> CollectLeafNodeAttributesForIndex(int index)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Locations are 0.0 for every marker index; the two ToConfigure methods also ignore
        /// cursorValue.
        /// </summary>
        public double GetAbsoluteXLocation(int markerIndex)
        {
            return 0.0;
        }

        public double GetAbsoluteYLocation(int markerIndex)
        {
            return 0.0;
        }

        public double GetXLocationToConfigure(int markerIndex, double cursorValue)
        {
            return 0.0;
        }

        public double GetYLocationToConfigure(int markerIndex, double cursorValue)
        {
            return 0.0;
        }

        /// <summary>
        /// Gives no name for any marker index.
        /// </summary>
        public string GetMarkerName(int markerIndex)
        {
            return null;
        }

        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault()
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Returns an empty IDriverAttribute sequence typed as IEnumerable&lt;IAttribute&gt;,
        /// whatever attributes are passed.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// Returns a new empty dictionary per call, so no instance is shared between callers.
        /// </summary>
        public IDictionary<int, string> GetIndexAttributeEnumValuePairs()
        {
            return new Dictionary<int, string>();
        }

        /// <summary>
        /// Nothing to update, since MarkersAvailableAttribute is null.
        /// </summary>
        public void UpdateMarkersAvailableAttribute()
        {
        }
    }
}
