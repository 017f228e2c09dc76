/*
 * Keeps a list of repeated attribute groups, or rows, in step with an integer count attribute, and
 * selects rows with an enum index attribute whose choices run from 0 to count minus 1. A row can
 * hold child collections of the same kind, so most operations recurse through the tree. When the
 * count value differs from the committed row list, UpdateAddedAndRemovedGroups builds lists of
 * rows to add or drop and passes them to the source manager. AddGroup and RemoveGroup then move
 * rows into or out of the committed list. Query, check and configure passes first handle the
 * count, then resync the pending lists, and only then visit the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class RepeatedAttributesCollection : IRepeatedAttributesCollection
    {        
        /// <summary>
        /// Integer count attribute: its CurrentValue is the row count the user or driver wants,
        /// which can differ from the committed list size.
        /// </summary>
        private readonly IDriverAttribute _countAttribute;
        /// <summary>
        /// Enum index attribute that selects the current row; UpdateIndexEnum rebuilds its choices
        /// whenever the count changes.
        /// </summary>
        private readonly IDriverAttribute _indexAttribute;
        /// <summary>
        /// Committed rows in row order; a row's position here is its row number.
        /// </summary>
        private readonly List<IRepeatedAttributeGroup> _repeatedAttributesGroupList;
        /// <summary>
        /// Rows created for a count increase but not yet committed with AddGroup;
        /// UpdateAddedAndRemovedGroups replaces this list.
        /// </summary>
        private IList<IRepeatedAttributeGroup> _addedGroups;
        /// <summary>
        /// Committed rows that a count decrease marks for removal; they stay in the committed list
        /// until RemoveGroup is called.
        /// </summary>
        private IList<IRepeatedAttributeGroup> _removedGroups;
        /// <summary>
        /// Factory that builds a row for this collection from a row number; used for the first
        /// rows, for count increases and for CreateGroup.
        /// </summary>
        private readonly RepeatedAttributesCollectionFactory.CreateInstanceDelegate _createInstance;

        public RepeatedAttributesCollection(IDriverAttribute countAttribute, 
            IDriverAttribute indexAttribute, 
            RepeatedAttributesCollectionFactory.CreateInstanceDelegate createInstance,
            AttributeCreationInfo attributeCreationInfo)
        {
            // All three lists must exist before InitializeRepeatedAttributeGroupsList runs,
            // because AddGroup writes to _addedGroups.
            _countAttribute = countAttribute;
            _indexAttribute = indexAttribute;
            _createInstance = createInstance;
            _repeatedAttributesGroupList = new List<IRepeatedAttributeGroup>();
            _addedGroups = new List<IRepeatedAttributeGroup>();
            _removedGroups = new List<IRepeatedAttributeGroup>();
            AttributeCreationInfo = attributeCreationInfo;
            InitializeRepeatedAttributeGroupsList();
        }

        public AttributeCreationInfo AttributeCreationInfo { get; }

        public IEnumerable<IRepeatedAttributeGroup> RepeatedAttributeGroupsList
        {
            get
            {
                // Shows the state after pending changes: the committed rows, less those marked for
                // removal, plus the new ones. For example, 3 committed rows with the count raised
                // to 5 yields 5 rows, with the two new ones last.
                List<IRepeatedAttributeGroup> attributeGroupList = _repeatedAttributesGroupList.ToList();
                attributeGroupList.RemoveAll(_removedGroups.Contains);
                attributeGroupList.AddRange(_addedGroups);
                return attributeGroupList;
            }
        }

        /// <summary>
        /// This is the committed row count, not the count attribute's value; the two differ while a
        /// resize is pending.
        /// </summary>
        public int Count => _repeatedAttributesGroupList.Count;

        public string GroupName => _indexAttribute.Grouping;

        public IDriverAttribute IndexAttribute => _indexAttribute;

        public bool HasChildRepeatedCollections
        {
            get
            {
                // Only the first row is checked, so every row is taken to have the same child
                // structure.
                if(_repeatedAttributesGroupList.Any() && _repeatedAttributesGroupList.First().RepeatedAttributesCollections.Any())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// True while the count attribute's value differs from the committed list size, for example
        /// a count of 4 against 3 committed rows.
        /// </summary>
        public bool ResizePending => ((((IntegerCoercibleAttribute)CountAttribute).CurrentValue == _repeatedAttributesGroupList.Count)) == false;

        /// <summary>
        /// A count of zero hides the collection even when the count attribute itself is viewable.
        /// </summary>
        public bool Viewable => CountAttribute.Viewable && ((IntegerCoercibleAttribute)CountAttribute).CurrentValue > 0;

        protected IDriverAttribute CountAttribute => _countAttribute;

        private int ValidGroupsCount
        {
            get
            {
                // Gives the smaller of the count value and the committed size, so loops skip rows
                // marked for removal. A count of 2 with 4 committed rows gives 2; a count of 6
                // with 4 rows gives 4.
                if (((IntegerCoercibleAttribute)_countAttribute).CurrentValue <= Count)
                {
                    return (int)((IntegerCoercibleAttribute)_countAttribute).CurrentValue;
                }
                return Count;
            }
        }

        public int GetRemovedGroupIndex(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            // This is the row's position in the committed list, or -1 if it is not there.
            return _repeatedAttributesGroupList.IndexOf(repeatedAttributeGroup);
        }

        public void Configure(IDriverOperations driverOperations)
        {
            // The count is always sent. Rows and their child collections are configured only when
            // the committed list already matches the count; otherwise the whole group step is
            // skipped.
            _countAttribute.Configure(driverOperations);
            if (!ResizePending)
            {
                foreach (IRepeatedAttributeGroup repeatedAttributeGroup in _repeatedAttributesGroupList)
                {
                    foreach (IDriverAttribute attribute in repeatedAttributeGroup.Attributes)
                        attribute.Configure(driverOperations);
                    foreach (IRepeatedAttributesCollection collection in repeatedAttributeGroup.RepeatedAttributesCollections)
                        collection.Configure(driverOperations);
                }
            }
            
        }

        /// <summary>
        /// Queries every attribute in the tree, excluding no tags.
        /// </summary>
        public virtual void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, 
            IRepeatedAttributeSourceManager collectionManager)
        {
            QueryAttributes(driverOperations, queryAvailableAttributesOnly, Enumerable.Empty<string>(),
                collectionManager);
        }

        public virtual void QueryUnvalidated(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, 
            IRepeatedAttributeSourceManager collectionManager)
        {
            QueryUnvalidatedAttributes(driverOperations, queryAvailableAttributesOnly, Enumerable.Empty<string>(),
                collectionManager);
        }

        /// <summary>
        /// Runs the given action on count attributes through the whole tree, then queries
        /// authorship of every attribute.
        /// </summary>
        public virtual void QueryAuthorship(
            Action<IDriverAttribute> contextSpecificQueryAction,
            IDriverOperations driverOperations,
            IRepeatedAttributeSourceManager collectionManager)
        {
            QueryAuthorshipOfAttributes(contextSpecificQueryAction, driverOperations, collectionManager);
        }

        public virtual void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly,
            IEnumerable<string> attributeTagsToExcludeFromQuery, IRepeatedAttributeSourceManager collectionManager)
        {
            QueryAttributes(driverOperations, queryAvailableAttributesOnly, attributeTagsToExcludeFromQuery, 
                collectionManager);
        }

        public virtual void QueryUnvalidated(IDriverOperations driverOperations, 
            bool queryAvailableAttributesOnly, IEnumerable<string> attributeTagsToExcludeFromQuery, 
            IRepeatedAttributeSourceManager collectionManager)
        {
            QueryUnvalidatedAttributes(driverOperations, queryAvailableAttributesOnly, attributeTagsToExcludeFromQuery,
                collectionManager);
        }

        public virtual void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager,
            IDeviceCapabilities deviceCapabilities)
        {
            // Count and index are checked first. Then the committed rows up to ValidGroupsCount
            // are checked, so rows marked for removal are skipped.
            CountAttribute.CheckState(attributes, deviceCapabilities);
            IndexAttribute.CheckState(attributes, deviceCapabilities);

            foreach (IRepeatedAttributeGroup repeatedAttributeGroup in _repeatedAttributesGroupList.GetRange(0, ValidGroupsCount))
                repeatedAttributeGroup.CheckState(attributes,collectionManager, deviceCapabilities);
         
            // Rows still queued for adding in the manager are not yet in the committed list, so
            // they are checked separately while holding the manager's lock for those groups.
            IEnumerable<IRepeatedAttributeGroup> groupsInQueue = collectionManager.GetAllGroupsInAddQueueForCollection(this);
            using (collectionManager.ObtainDriverMementoLockForGroups(groupsInQueue))
            {
                foreach (IRepeatedAttributeGroup repeatedAttributeGroup in groupsInQueue)
                    repeatedAttributeGroup.CheckState(attributes, collectionManager, deviceCapabilities);
            }
        }

        public virtual void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, 
            IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> changedAttributes, 
            IDeviceCapabilities deviceCapabilities, IDriverOperations driverOperations)
        {
            // Count and index are handled first, so the count value used by
            // UpdateAddedAndRemovedGroups below is current.
            CountAttribute.CheckForConfigure(attributes, changedAttributes, deviceCapabilities, driverOperations);
            IndexAttribute.CheckForConfigure(attributes, changedAttributes, deviceCapabilities, driverOperations);
            
            UpdateAddedAndRemovedGroups(collectionManager);

            // For newly created rows, only the attributes that override the driver default are
            // configured.
            EnumerableHelper.ForEach(_addedGroups, group =>
                EnumerableHelper.ForEach(group.GetAttributesThatOverrideDriverDefault(), attribute =>
                    attribute.Configure(driverOperations)));

            // Existing rows go through the usual change check, limited to ValidGroupsCount so rows
            // marked for removal are skipped.
            foreach (IRepeatedAttributeGroup repeatedAttributeGroup in _repeatedAttributesGroupList.GetRange(0, ValidGroupsCount))
            {
                foreach (IDriverAttribute attribute in repeatedAttributeGroup.Attributes)
                    attribute.CheckForConfigure(attributes, changedAttributes, deviceCapabilities, driverOperations);
                foreach (IRepeatedAttributesCollection childCollection in repeatedAttributeGroup.RepeatedAttributesCollections)
                    childCollection.CheckForConfigure(attributes, collectionManager, changedAttributes, deviceCapabilities, driverOperations);
            }
        }

        public IEnumerable<IDriverAttribute> CollectFirstOrDefaultLeafNodeAttributes()
        {
            // Walks down through child collections of row 0, taking the first child each time,
            // until a collection has no children. Then it returns row 0 of that leaf, or nothing
            // if the leaf has no rows.
            IRepeatedAttributesCollection returnCollection = this;
            while (returnCollection.HasChildRepeatedCollections)
                returnCollection = returnCollection.GetRepeatedAttributeCollectionsForIndex(0).First();

            // The cast requires every collection in the tree to be a RepeatedAttributesCollection.
            IRepeatedAttributeGroup leafGroup = ((RepeatedAttributesCollection)returnCollection).GetRepeatedAttributeGroupAtGivenIndex(0);
            return leafGroup != null ? 
                leafGroup.Attributes : Enumerable.Empty<IDriverAttribute>();
        }

        public IEnumerable<IDriverAttribute> CollectLeafNodeAttributesForIndex(int index)
        {
            // Row numbers past the committed list give an empty result rather than an exception.
            if(index < _repeatedAttributesGroupList.Count)
                return _repeatedAttributesGroupList[index].Attributes;

            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Indices must not be empty, because indices.Last() is read at the end.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectAttributes(IEnumerable<int> indices)
        {
            IRepeatedAttributesCollection returnCollection = this;
            // Each index moves into the first child collection of that row when the row has
            // children; otherwise the walk stays put. With indices [1, 2], the walk moves into row
            // 1's first child, and then into row 2's child of that collection if there is one.
            foreach (int index in indices)
            {
                IEnumerable<IRepeatedAttributesCollection> childCollections = returnCollection.GetRepeatedAttributeCollectionsForIndex(index);
                if (childCollections.Any())
                    returnCollection = childCollections.First();
            }

            // The last index picks the row in whatever collection the walk ended on, so it is used
            // both for the final descent and for the row lookup.
            IRepeatedAttributeGroup leafGroup = ((RepeatedAttributesCollection)returnCollection).GetRepeatedAttributeGroupAtGivenIndex(indices.Last());
            return leafGroup != null ?
                leafGroup.Attributes : Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>This function gets all the sub-collection and a viewable list for giving Row</summary>
        public Dictionary<string, IEnumerable<IDriverAttribute>> CollectAttributesByGroupForIndex(int index, 
            bool includeCountandIndexAttributes)
        {
            // A hidden index attribute hides the whole collection, including its children.
            if(_indexAttribute.Viewable == false)
                return new Dictionary<string, IEnumerable<IDriverAttribute>>();


            List<IDriverAttribute> viewableCollection = new List<IDriverAttribute>();
            Dictionary<string, IEnumerable<IDriverAttribute>> viewableCollectionList = new Dictionary<string, IEnumerable<IDriverAttribute>>();

            // Out-of-range rows return nothing, except when there are no rows at all. In that case
            // the group still gets an entry holding only the count, so that the count stays
            // reachable.
            if (index >= Count)
            {
                if (Count == 0)
                {
                    if (includeCountandIndexAttributes && CountAttribute.Viewable)
                        viewableCollection.Add(CountAttribute);

                    viewableCollectionList.Add(GroupName, viewableCollection);
                    return viewableCollectionList;
                }

                return new Dictionary<string, IEnumerable<IDriverAttribute>>();
            }

            IRepeatedAttributeGroup group = _repeatedAttributesGroupList[index];
            // Count is added only when viewable, but index is always added once these are
            // requested.
            if (includeCountandIndexAttributes)
            {
                if (CountAttribute.Viewable)
                    viewableCollection.Add(CountAttribute);
                viewableCollection.Add(_indexAttribute);
            }

            foreach (IDriverAttribute attribute in group.Attributes)
            {
                if (attribute.Viewable)
                    viewableCollection.Add(attribute);
            }

            viewableCollectionList.Add(GroupName, viewableCollection);

            // Child collections with a hidden index are skipped. Each visible child adds its own
            // entries for its currently selected row, with its count and index included, merged in
            // by AddRangeIfNew.
            foreach (IRepeatedAttributesCollection childCollection in group.RepeatedAttributesCollections)
            {
                if (childCollection.IndexAttribute.Viewable)
                {
                    // Index attributes must be EnumAttribute<long>; the enum value is used
                    // directly as the row number.
                    int childCollectionIndex = (int)((EnumAttribute<long>)childCollection.IndexAttribute).CurrentValue;
                    viewableCollectionList.AddRangeIfNew(childCollection.CollectAttributesByGroupForIndex(
                        childCollectionIndex, true));
                }
            }
            return viewableCollectionList;
        }

        /// <summary>
        /// Flattens the grouped result for the row that the index attribute currently selects.
        /// </summary>
        public IEnumerable<IDriverAttribute> CollectAttributesForCurrentIndex(bool includeCountAndIndexAttributes = true)
        {
            if (_indexAttribute.Viewable == false)
                return Enumerable.Empty<IDriverAttribute>(); 

            // The cast requires the index attribute to be an EnumAttribute<long>.
            int currentIndex = (int)((EnumAttribute<long>)_indexAttribute).CurrentValue;
            Dictionary<string, IEnumerable<IDriverAttribute>> viewableCollectionList = CollectAttributesByGroupForIndex(currentIndex, includeCountAndIndexAttributes);
            List<IDriverAttribute> attributesForCurrentIndex = new List<IDriverAttribute>();

            foreach (KeyValuePair<string, IEnumerable<IDriverAttribute>> viewableCollection in viewableCollectionList)
                attributesForCurrentIndex.AddRange(viewableCollection.Value);

            return attributesForCurrentIndex;
        }

        public IEnumerable<IViewModelAttribute> CreateTableRowViewModelAttributes(IInstrument instrument, int row,
            bool includeUnAvailableAttributes = false)
        {
            // The row must be a committed row; a row number past the list makes the indexer throw.
            IRepeatedAttributeGroup group = _repeatedAttributesGroupList[row];
            List<IViewModelAttribute> viewModelAttributes = new List<IViewModelAttribute>();

            foreach (IDriverAttribute attribute in group.Attributes)
            {
                if (attribute.Viewable || includeUnAvailableAttributes)
                    viewModelAttributes.Add(attribute.CreateViewModelAttribute(instrument));
            }
            
            return viewModelAttributes;
        }

        /// <summary>
        /// Index comes first, then count, then each committed row's attributes in row order.
        /// </summary>
        public virtual IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            List<IAttribute> attributeList = new List<IAttribute>() { _indexAttribute };
            attributeList.Add(_countAttribute);
            _repeatedAttributesGroupList.ForEach(group => attributeList.AddRange(group.CollectSynchronizedAttributes()));
            return attributeList;
        }

        public List<IDriverAttribute> GetRepeatedAttributeGroupColumnForCurrentTag(string columnTagName)
        {
            List<IDriverAttribute> attributeColumn = new List<IDriverAttribute>();
            // One entry is added per committed row, even when no attribute carries the tag, so the
            // entry is null and positions still match row numbers.
            foreach (IRepeatedAttributeGroup group in _repeatedAttributesGroupList)
            {
                IDriverAttribute attribute = group.Attributes.FirstOrDefault(attribute => attribute.Tag.Equals(columnTagName));
                attributeColumn.Add(attribute);
            }
            return attributeColumn;
        }

        public IDriverAttribute GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(string columnName, int index)
        {
            List<IDriverAttribute> repeatedAttributes = GetRepeatedAttributeGroupColumnForCurrentTag(columnName);
            // Returns null only when there are no committed rows. Otherwise the index must be a
            // valid row, and the result can still be null if that row lacks the tag.
            if (repeatedAttributes.Count > 0)
                return repeatedAttributes[index];

            return null;
        }

        public IEnumerable<IRepeatedAttributesCollection> GetRepeatedAttributeCollectionsForIndex(int index)
        {
            // Row numbers past the committed list give an empty sequence.
            if (_repeatedAttributesGroupList.Any() && index < Count)
                return _repeatedAttributesGroupList[index].RepeatedAttributesCollections;

            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public void ResetAttributes(bool resetOnlyUnavailableAttributes)
        {
            foreach(IRepeatedAttributeGroup group in _repeatedAttributesGroupList)
            {
                foreach (IDriverAttribute attribute in group.Attributes)
                {
                    // With the flag set, only hidden attributes are reset; with it cleared, every
                    // attribute is reset.
                    if (attribute.Viewable == false || resetOnlyUnavailableAttributes == false) 
                        attribute.ResetValueToDefault();
                }

                foreach (IRepeatedAttributesCollection childCollection in group.RepeatedAttributesCollections)
                    childCollection.ResetAttributes(resetOnlyUnavailableAttributes);
            }
        }

        /// <summary>
        /// Resets this index and every index below it; row attributes keep their values.
        /// </summary>
        public void ResetIndexAttributes()
        {
            IndexAttribute.ResetValueToDefault();

            foreach (IRepeatedAttributeGroup group in _repeatedAttributesGroupList)
            {
                foreach (IRepeatedAttributesCollection childCollection in group.RepeatedAttributesCollections)
                    childCollection.ResetIndexAttributes();
            }
        }

        /// <summary>
        /// A count-only pass: row attributes are skipped, but recursion still reaches and queries
        /// the child collections' counts.
        /// </summary>
        public void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            QueryCollectionRecursively(false, Enumerable.Empty<string>(), collectionManager,
                attribute => attribute.Query(driverOperations), queryOnlyCountAttribute:true);
        }

        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault()
        {
            List<IDriverAttribute> returnAttributes = new List<IDriverAttribute>();
            // Covers only rows within both the count and the committed list: a count of 5 with 3
            // rows visits 3, and a count of 2 visits 2.
            int countAttributeValue = (int)((IntegerCoercibleAttribute)_countAttribute).CurrentValue;

            countAttributeValue = _repeatedAttributesGroupList.Count < countAttributeValue ?
                                    _repeatedAttributesGroupList.Count : countAttributeValue;

            for (int i = 0; i < countAttributeValue; i++)
            {
                var group = _repeatedAttributesGroupList[i];
                returnAttributes.AddRange(group.GetAttributesThatOverrideDriverDefault());
            }
            return returnAttributes;
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> attributes)
        {
            // The index and count are always included because changing either reshapes the
            // collection. The result is made distinct because nested rows can name the same
            // attribute.
            List<IAttribute> attributelist = new List<IAttribute> { _indexAttribute };
            attributelist.Add(_countAttribute);
            foreach (IRepeatedAttributeGroup group in _repeatedAttributesGroupList)
            {
                foreach (IDriverAttribute attribute in group.Attributes)
                    attributelist.AddRange(attribute.GetAttributesCausingVisibilityChange(attributes));
                foreach (IRepeatedAttributesCollection childCollection in group.RepeatedAttributesCollections)
                    attributelist.AddRange(childCollection.GetAttributesCausingLayoutChange(attributes));
            }
            return attributelist.Distinct().ToList();
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections()
        {
            List<IRepeatedAttributesCollection> allCollections = new();
            _repeatedAttributesGroupList.ForEach(group => allCollections.AddRange(group.GetAllChildCollections()));
            return allCollections;
        }

        public virtual void AddGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            // Moving a row into the committed list also drops it from the pending additions, so
            // RepeatedAttributeGroupsList does not show it twice.
            _repeatedAttributesGroupList.Add(repeatedAttributeGroup);
            _addedGroups.Remove(repeatedAttributeGroup);
        }

        public IRepeatedAttributeGroup CreateGroup()
        {
            // The new row is numbered after the last committed row but is added to nothing here.
            return _createInstance(this, _repeatedAttributesGroupList.Count);
        }

        public virtual void RemoveGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            // Dropping a row from the committed list also clears it from the pending removals.
            _repeatedAttributesGroupList.Remove(repeatedAttributeGroup);
            _removedGroups.Remove(repeatedAttributeGroup);
        }

        public bool TryCreateViewModelAttributeForCountAttribute(IAttributeUpdateStrategy attributeUpdater,
            out IViewModelAttribute? countViewModelAttribute)
        {
            countViewModelAttribute = null;
            if (CountAttribute.Viewable)
            {
                countViewModelAttribute = CountAttribute.CreateViewModelAttribute(attributeUpdater);
                return true;
            }
            return false;
        }

        public bool CanAddRepeatedAttributeGroup()
        {
            // Adding needs a visible, writable count that is still below its maximum.
            return CountAttribute.Viewable && CountAttribute.Access == AttributeAccess.ReadWrite &&
                   ((IntegerCoercibleAttribute)CountAttribute).CurrentValue < ((IntegerCoercibleAttribute)CountAttribute).Maximum;
        }

        public void AddRepeatedAttributeGroup()
        {
            // This only raises the count; rows are built later, when UpdateAddedAndRemovedGroups
            // sees the new value.
            if (!CanAddRepeatedAttributeGroup())
                return;

            ((IntegerCoercibleAttribute)CountAttribute).CurrentValue += 1;
        }

        public void AddRepeatedAttributeGroup(IRepeatedAttributeGroup repeatedAttributeGroup, IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            if (!CanAddRepeatedAttributeGroup())
                return;

            ((IntegerCoercibleAttribute)CountAttribute).CurrentValue += 1;

            // The count change is turned into pending rows straight away, so the first new row can
            // take the given row's values. This relies on _addedGroups being non-empty afterwards,
            // since First throws on an empty list.
            UpdateAddedAndRemovedGroups(repeatedAttributeSourceManager);
            _addedGroups.First().Overwrite(repeatedAttributeGroup, repeatedAttributeSourceManager);
        }

        public bool CanDeleteRepeatedAttributeGroup(int index)
        {
            // Only the last row can be deleted: with a count of 4, only index 3 qualifies, and
            // only while 4 is above the count's minimum.
            return CountAttribute.Viewable && CountAttribute.Access == AttributeAccess.ReadWrite && index == ((IntegerCoercibleAttribute)CountAttribute).CurrentValue - 1
                                    && ((IntegerCoercibleAttribute)CountAttribute).CurrentValue > ((IntegerCoercibleAttribute)CountAttribute).Minimum;
        }

        public void DeleteRepeatedAttributeGroup(int index)
        {
            if (!CanDeleteRepeatedAttributeGroup(index))
                return;

            ((IntegerCoercibleAttribute)CountAttribute).CurrentValue -= 1;
        }

        public bool CanOverwrite()
        {
            return CountAttribute.Viewable && CountAttribute.Access == AttributeAccess.ReadWrite;
        }

        public void Overwrite(IRepeatedAttributesCollection otherRepeatedAttributesCollection, 
            IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            // The other collection must be a RepeatedAttributesCollection, since CountAttribute is
            // only reachable through that type.
            IDriverAttribute otherCountAttribute = ((RepeatedAttributesCollection)otherRepeatedAttributesCollection).CountAttribute;

            // The index is always copied and marked dirty. The count is copied only if the other
            // side authored it; otherwise it goes back to its default.
            InstrumentMementoUtility.SynchronizeAttributes(
                otherRepeatedAttributesCollection.IndexAttribute.ToEnumerable(), IndexAttribute.ToEnumerable());
            IndexAttribute.MarkDirty();

            if (otherCountAttribute.IsAuthored)
            {
                InstrumentMementoUtility.SynchronizeAttributes(otherCountAttribute.ToEnumerable(), CountAttribute.ToEnumerable());
                CountAttribute.MarkDirty();
            }
            else
                CountAttribute.ResetAttribute();

            // Pending rows are rebuilt from the new count before rows are matched. Each new row
            // takes the other collection's row at committed count plus its offset. Each committed
            // row not marked for removal takes the other's row at the same position.
            UpdateAddedAndRemovedGroups(repeatedAttributeSourceManager);
            EnumerableHelper.ForEach(_addedGroups,
                (group, index) => group.Overwrite(otherRepeatedAttributesCollection.RepeatedAttributeGroupsList
                    .ElementAt(_repeatedAttributesGroupList.Count + index), repeatedAttributeSourceManager));
            EnumerableHelper.ForEach(_repeatedAttributesGroupList.Where(group => !_removedGroups.Contains(group)),
                (group, index) => group.Overwrite(otherRepeatedAttributesCollection.RepeatedAttributeGroupsList
                    .ElementAt(index), repeatedAttributeSourceManager));
        }

        private void UpdateAddedAndRemovedGroups(IRepeatedAttributeSourceManager collectionManager)
        {
            // Compares the wanted count with the committed size. Equal values clear both pending
            // lists through the assignments at the end.
            var count = (int)((IntegerCoercibleAttribute)_countAttribute).CurrentValue;
            var currentCount = _repeatedAttributesGroupList.Count;
            var addedGroups = new List<IRepeatedAttributeGroup>();
            var removedGroups = new List<IRepeatedAttributeGroup>();

            if (count > currentCount)
            {
                // If the manager already holds queued additions for this collection, the method
                // returns early and keeps the current pending lists, so no duplicate rows are
                // made.
                if (collectionManager.GetAllGroupsInAddQueueForCollection(this).Any())
                    return; // there are existing modifications for this collection

                // New rows are numbered on from the committed list: a count of 5 with 3 rows
                // creates rows 3 and 4.
                for (int newGroupOffset = 0; newGroupOffset < count - currentCount; newGroupOffset++)
                    addedGroups.Add(_createInstance(this, currentCount + newGroupOffset));

                collectionManager.AddAttributeGroups(addedGroups, this);

                UpdateIndexEnum();
            }
            else if (count < currentCount)
            {
                if (collectionManager.GetAllGroupsInRemoveQueueForCollection(this).Any())
                    return; // there are existing modifications for this collection

                // The tail rows from the new count onward are marked; a count of 1 with 3 rows
                // marks rows 1 and 2.
                removedGroups = _repeatedAttributesGroupList.GetRange(count, currentCount - count);

                collectionManager.RemoveAttributeGroups(removedGroups, this);
                UpdateIndexEnum();
            }

            _addedGroups = addedGroups.ToList();
            _removedGroups = removedGroups.ToList();
        }

        private void UpdateIndexEnum()
        {
            // The index choices are rebuilt only when their number differs from the count.
            int count = (int)((IntegerCoercibleAttribute)_countAttribute).CurrentValue;
            EnumAttribute<long> indexAttribute = (EnumAttribute<long>)_indexAttribute;
            int indexAttributeEnumCount = indexAttribute.SupportedEnumValueInformationPairs.Count;

            if (count != indexAttributeEnumCount)
            {
                var enumValues = new Dictionary<long, string>();

                // Each choice maps row number i to its decimal text, for 0 up to count minus 1.
                for (int i = 0; i < count; i++)
                    enumValues.Add(i, i.ToString());

                // The selection is clamped into the new range. With a count of 3 and a current
                // value of 5 it becomes 2. With a count of 0 it drops to -1 and is then raised to
                // 0.
                var currentValue = indexAttribute.CurrentValue;
                if (currentValue > count - 1)
                    currentValue = count - 1;
                
                if (currentValue < 0)
                    currentValue = 0;

                indexAttribute.UpdateSupportedEnumValuePairsAndValue(enumValues, currentValue);
            }
        }

        private void QueryAttributes(IDriverOperations driverOperations, bool queryAvailableAttributesOnly,
            IEnumerable<string> attributeTagsToExcludeFromQuery, IRepeatedAttributeSourceManager collectionManager)
        {
            QueryCollectionRecursively(queryAvailableAttributesOnly, attributeTagsToExcludeFromQuery, collectionManager,
                attribute => attribute.Query(driverOperations), queryOnlyCountAttribute:false);
        }

        private void QueryUnvalidatedAttributes(IDriverOperations driverOperations, bool queryAvailableAttributesOnly,
            IEnumerable<string> attributeTagsToExcludeFromQuery, IRepeatedAttributeSourceManager collectionManager)
        {
            QueryCollectionRecursively(queryAvailableAttributesOnly, attributeTagsToExcludeFromQuery, collectionManager,
                attribute => attribute.QueryUnvalidated(driverOperations), queryOnlyCountAttribute:false);
        }

        private void QueryAuthorshipOfAttributes(Action<IDriverAttribute> contextSpecificQueryAction,
            IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // The first pass applies the caller's action to count attributes only, across the
            // whole tree; the second pass queries authorship of every attribute.
            QueryCollectionRecursively(false, Enumerable.Empty<string>(), collectionManager,
                contextSpecificQueryAction, queryOnlyCountAttribute: true);

            QueryCollectionRecursively(false, Enumerable.Empty<string>(), collectionManager,
                attribute => attribute.QueryAuthorship(driverOperations), queryOnlyCountAttribute: false);
        }

        private IEnumerable<IRepeatedAttributesCollection> GetRepeatedAttributesCollectionsRecursively(IEnumerable<int> indices)
        {
            IList<IRepeatedAttributesCollection> repeatedAttributesCollections = new List<IRepeatedAttributesCollection>() {this};
            foreach (IRepeatedAttributeGroup group in GetRepeatedAttributeGroupsRecursively(indices))
            {
                repeatedAttributesCollections.Add(group.RepeatedAttributesCollections[0]);
            }
            return repeatedAttributesCollections;
        }

        private IEnumerable<IRepeatedAttributeGroup> GetRepeatedAttributeGroupsRecursively(IEnumerable<int> indices)
        {
            List<int> indicesList = indices.ToList();
            List<IRepeatedAttributeGroup> repeatedAttributesGroupList = new List<IRepeatedAttributeGroup>();

            if (indicesList.Count == 0)
                return repeatedAttributesGroupList;

            int index = indicesList[0];

            if (index >= Count)
                return repeatedAttributesGroupList;

            IRepeatedAttributeGroup repeatedAttributeGroup = _repeatedAttributesGroupList[index];
            indicesList.RemoveAt(0);
            IRepeatedAttributesCollection childCollection = repeatedAttributeGroup.RepeatedAttributesCollections[0];
            repeatedAttributesGroupList.AddRange(((RepeatedAttributesCollection)childCollection).GetRepeatedAttributeGroupsRecursively(indicesList));

            return repeatedAttributesGroupList;
        }

        private IRepeatedAttributeGroup GetRepeatedAttributeGroupAtGivenIndex(int index)
        {
            if (_repeatedAttributesGroupList.Any() && index < Count)
                return _repeatedAttributesGroupList[index];

            return null;
        }

        private void QueryCollectionRecursively(bool queryAvailableAttributesOnly, IEnumerable<string> attributeTagsToExcludeFromQuery,
            IRepeatedAttributeSourceManager collectionManager, Action<IDriverAttribute> contextSpecificQueryAction, bool queryOnlyCountAttribute)
        {
            // Query Count attribute in a try catch block so that if the Count is decreased to zero, it doesn't 
            // try to query any underlying attribute since those attributes are hidden.
            try
            {
                // A query on the count runs first; if it throws, the whole subtree is skipped.
                contextSpecificQueryAction(_countAttribute);
            }
            catch
            {
                return;
            }

            // Pending lists are rebuilt from the count just queried, so the row visits below match
            // the new count.
            UpdateAddedAndRemovedGroups(collectionManager);

            // Committed rows within ValidGroupsCount are visited first. Then any newly created
            // rows are visited while holding the manager's lock for them.
            QueryGroupsRecursively(_repeatedAttributesGroupList.GetRange(0, ValidGroupsCount), queryAvailableAttributesOnly, 
                attributeTagsToExcludeFromQuery, collectionManager, contextSpecificQueryAction, queryOnlyCountAttribute);

            using (collectionManager.ObtainDriverMementoLockForGroups(_addedGroups))
                QueryGroupsRecursively(_addedGroups, queryAvailableAttributesOnly, 
                    attributeTagsToExcludeFromQuery, collectionManager, contextSpecificQueryAction, queryOnlyCountAttribute);
        }

        private void QueryGroupsRecursively(IEnumerable<IRepeatedAttributeGroup> groups, bool queryAvailableAttributesOnly, 
            IEnumerable<string> attributeTagsToExcludeFromQuery, IRepeatedAttributeSourceManager collectionManager, Action<IDriverAttribute> contextSpecificQueryAction, bool queryOnlyCountAttribute)
        {
            foreach(IRepeatedAttributeGroup group in groups)
            {
                foreach (IDriverAttribute attribute in group.Attributes)
                {
                    // In count-only passes, every row attribute is skipped, but the child
                    // collection loop below still runs.
                    if(queryOnlyCountAttribute)
                        break;

                    // Hidden attributes are queried only when queryAvailableAttributesOnly is
                    // false, and excluded tags are always skipped.
                    if (attribute.Viewable || (queryAvailableAttributesOnly == false))
                    {
                        if (attributeTagsToExcludeFromQuery.Contains(attribute.Tag) == false)
                            contextSpecificQueryAction(attribute);
                    }
                }

                foreach (IRepeatedAttributesCollection childCollection in group.RepeatedAttributesCollections)
                    ((RepeatedAttributesCollection)childCollection).QueryCollectionRecursively(queryAvailableAttributesOnly, attributeTagsToExcludeFromQuery, 
                        collectionManager, contextSpecificQueryAction, queryOnlyCountAttribute);
            }
        }

        private void InitializeRepeatedAttributeGroupsList()
        {
            // One row is built and committed for each unit of the starting count, so a new
            // collection starts with no resize pending.
            for (int row = 0; row < ((IntegerCoercibleAttribute)_countAttribute).CurrentValue; row++)
            {
                IRepeatedAttributeGroup repeatedAttributeGroup = _createInstance(this, row);
                AddGroup(repeatedAttributeGroup);
            }
        }
    }
}
