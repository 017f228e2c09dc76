using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines an interface for querying the collection of attributes that correspond to a repeated attribute in driver's XML.
    /// </summary>
    public interface IRepeatedAttributesCollection
    {
        /// <summary>
        /// Attribute Creation Info.
        /// </summary>
        AttributeCreationInfo AttributeCreationInfo { get; }

        /// <summary>
        /// The number of currently visible repeated attribute groups.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The name of the collection.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// The attribute corresponding to the collection's index in a list.
        /// </summary>
        IDriverAttribute IndexAttribute { get; }

        /// <summary>
        /// True if the RepeatedAttributesCollection stores a collection of child RepeatedAttributeCollections.
        /// </summary>
        bool HasChildRepeatedCollections { get; }

        /// <summary>
        /// The collection of RepeatedAttributeGroups owned by the RepeatedAttributesCollection. This collection
        /// contains all repeated attribute groups, hidden or otherwise.
        /// </summary>
        IEnumerable<IRepeatedAttributeGroup> RepeatedAttributeGroupsList { get; }

        /// <summary>
        /// Used by RepeatedAttributesColectionView to localize calls to its controller to after the next call to Initialize.
        /// Used by Instrument to determine if InitializeStage2 can be called before loading the next TBX file.
        /// Also used to determine if the resizeAttribute's CheckState has been called in RepeatedAttributesCollection.AddGroup.
        /// Will be false until a Reconfigure or Reinitialize call is made and will go false again after a Stage2 call. Within
        /// Configure calls, all Resize_ methods, when generated, ensure that the "Resize" op is called before calling the
        /// "Configure" op.
        /// </summary>
        bool ResizePending { get; }

        /// <summary>
        /// True if the Viewable property of the attribute corresponding to the index of the collection is true.
        /// False otherwise.
        /// </summary>
        bool Viewable { get; }

        /// <summary>
        /// Make any required adjustments to ensure that the attribute collection is consistent with the current
        /// attribute state before any Configure op is called. Also, used to set the attribute's Present and Definition state
        /// information for the initial creation of the instrument.
        /// </summary>
        /// <param name="driverOperations">The driver opreations to pass to the resize method.</param>
        void Configure(IDriverOperations driverOperations);

        /// <summary>
        /// Query the instrument state for the repeated attributes.
        /// </summary>
        /// <param name="driverOperations">The driver opreations to pass to the resize method and .</param>
        /// <param name="queryAvailableAttributesOnly">True If only attributes that are currently available should be queried.</param>
        /// <param name="collectionManager">RepeatedAttributeCollectionManager that owns this collection.</param>
        /// <device operation="Query TBX Attributes"/>
        void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Query the instrument state for the repeated attributes, without parsing the attribute and calling the
        /// validation function.
        /// </summary>
        /// <param name="driverOperations">The driver opreations to pass to the resize method and .</param>
        /// <param name="queryAvailableAttributesOnly">True If only attributes that are currently available should be queried.</param>
        /// <param name="collectionManager">RepeatedAttributeCollectionManager that owns this collection.</param>
        /// <device operation="Query TBX Attributes"/>
        void QueryUnvalidated(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Check if the currently visible attribute is Active and visible, eg. In logical name mode any attribute other than
        /// bias is active, but in Port and LoadBoard mode only "Dynamic PA Input" and "Source HPM Channel" is active.
        /// If they are activate, Authorship is queried on that attribute, Misc does nothing.
        /// </summary>
        /// <param name="contextSpecificQueryAction">The function to call on each attribute in the currently visible
        /// attr collections.</param>
        /// <param name="driverOperations">The operations to use to call driver methods.</param>
        /// <param name="collectionManager">RepeatedAttributeCollectionManager that owns this collection.</param>
        /// <device operation="Query TBX Attributes"/>
        void QueryAuthorship(System.Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Iterates through the filtered collection of attributes, calling Check_&lt;AttrName&gt; for each.
        /// </summary>
        /// <param name="attributes">The attributes to check.</param>
        /// <param name="collectionManager">RepeatedAttributeCollectionManager that owns this collection.</param>
        /// <param name="deviceCapabilities">The device capabilities used by the check methods.</param>
        void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Iterates through the filtered collection of attributes, calling Check_&lt;AttrName&gt; or CheckForConfigure_&lt;attrName&gt; for each.
        /// </summary>
        /// <param name="attributes">The attributes to check.</param>
        /// <param name="collectionManager">RepeatedAttributeCollectionManager that owns this collection.</param>
        /// <param name="changedAttributes">All attributes that have changed in server state.</param>
        /// <param name="deviceCapabilities">The device capabilities used by the check methods.</param>
        /// <param name="driverOperations">The operations to use to call driver methods.</param>
        void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities, IDriverOperations driverOperations);

        /// <summary>
        /// For each index in the indices parameter, returns the repeated attributes from each repeated attribute group.
        /// </summary>
        /// <param name="indices">Filter parameter. Indices to pull the attributes from.</param>
        /// <returns>The filtered collection of attributes identified using the given list of indices.</returns>
        IEnumerable<IDriverAttribute> CollectAttributes(IEnumerable<int> indices);

        /// <summary>
        /// Cycles through the RepeatedAttributeGroupsList at the currently set index and returns the attribute at that index
        /// from each repeated attribute group.
        /// </summary>
        /// <param name="includeCountAndIndexAttributes">Indicates whether to include the index and count attributes
        /// of the collection.</param>
        /// <returns>Collection of attributes.</returns>
        IEnumerable<IDriverAttribute> CollectAttributesForCurrentIndex(bool includeCountAndIndexAttributes = true);

        /// <summary>
        /// Collects attributes for the passed in index, or if the index is invalid (-1), uses the current index.
        /// </summary>
        /// <param name="index">The index for which to collect the attribtues.</param>
        /// <param name="includeCountandIndexAttributes">True to include count and index attributes of the collection.</param>
        /// <returns>The Dictionary attribute tag, attributes.</returns>
        Dictionary<string, IEnumerable<IDriverAttribute>> CollectAttributesByGroupForIndex(int index, bool includeCountandIndexAttributes);

        /// <summary>
        /// Cycles through the RepeatedAttributeGroupsList at the currently set index and creates the viewmodel attributes
        /// for each attribute group.
        /// </summary>
        /// <param name="instrument">Instrument object.</param>
        /// <param name="row">The "current index" for GUI owned attributes.</param>
        /// <param name="includeUnAvailableAttributes"> True to include attributes that are not available. False to not include unavailable attributes.</param>
        /// <returns>Collection of created viewmodel attributes.</returns>
        IEnumerable<IViewModelAttribute> CreateTableRowViewModelAttributes(IInstrument instrument, int row, bool includeUnAvailableAttributes = false);
        /// <summary>
        /// Creates an ordered list of unsorted or synchronized attributes. Unsorted attributes are returned first followed by synchronized attributes.
        /// </summary>
        /// <returns>list of attributes</returns>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Collects a column of attributes based on the columnTagName parameter for the current selected index.
        /// </summary>
        /// <param name="columnTagName">Attribute tag name of the column.</param>
        /// <returns>A List containing one attribute for each RepeatedAttributeGroup at the selected index.</returns>
        List<IDriverAttribute> GetRepeatedAttributeGroupColumnForCurrentTag(string columnTagName);

        /// <summary>
        /// Gives the requested attribute at the index and column tage provided.
        /// </summary>
        /// <param name="columnName">Attribute tag of the attribute to retreive.</param>
        /// <param name="index">Index of the desired attribute.</param>
        /// <returns>IDriverAttribute at the specified location.</returns>
        IDriverAttribute GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(string columnName, int index);

        /// <summary>
        /// Reset all attributes to their driver specified defaults.
        /// </summary>
        /// <param name="resetOnlyUnavailableAttributes">Flag to indicate whether we are to reset all attributes or just the unavaliable ones.</param>
        void ResetAttributes(bool resetOnlyUnavailableAttributes);

        /// <summary>
        /// Gets an enumerable of RepeatedAttributesCollections found at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>An enumerable collection of IRepeatedAttributesCollections.</returns>
        IEnumerable<IRepeatedAttributesCollection> GetRepeatedAttributeCollectionsForIndex(int index);

        /// <summary>
        /// Resets, if they exist, the index attribute of a collection and all of its children.
        /// </summary>
        void ResetIndexAttributes();

        /// <summary>
        /// Queries the count attributes based on the collection's RepeatedAttributesCollectionPresentationInfo.
        /// </summary>
        /// <param name="driverOperations">The driver opreations to pass to the resize method and .</param>
        /// <param name="collectionManager">The collection's manager.</param>
        void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Returns an IEnumerable of IDriverAttributes that represent the first default leaf node and
        /// all of their parents up to the RepeatedAttributesCollection's IndexAttribute.
        /// </summary>
        /// <returns>IEnumerable of first default IDriverAttributes children of this RepeatedAttributesCollection.</returns>
        IEnumerable<IDriverAttribute> CollectFirstOrDefaultLeafNodeAttributes();

        /// <summary>
        /// Returns an IEnumerable of IDriverAttributes that represent all of the leaf nodes
        /// and all of their parents up to the RepeatedAttributesCollection's IndexAttribute
        /// for a specific index.
        /// </summary>
        /// <param name="index">The index of the RepeatedAttributeGroup to collect . -1 for default</param>
        /// <returns>IEnumerable of first default IDriverAttributes children of this RepeatedAttributesCollection.</returns>
        IEnumerable<IDriverAttribute> CollectLeafNodeAttributesForIndex(int index);

        /// <summary>
        /// Gets an enumeration of attributes that override driver defaults. This includes leaf attributes in
        /// the collection and the collection's index and count attributes.
        /// </summary>
        /// <returns>Enumeration of attributes that override driver defaults.</returns>
        IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault();

        /// <summary>
        /// Gets an enumeration of attributes in the specified list that cause layout changes.
        /// </summary>
        /// <param name="attributes">The list of attributes to get.</param>
        /// <returns>List of causing layout change attributes.</returns>
        IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> attributes);

        /// <summary>
        /// Gets all child collections of the current collection.
        /// </summary>
        /// <returns>An enumerable list of all child collections.</returns>
        IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections();

        /// <summary>
        /// Adds an group to the repeated attribute collection and
        /// resets all the attributes' supported range lists.
        /// </summary>
        /// <param name="repeatedAttributeGroup">The repeated attribute group to add to the collection.</param>
        void AddGroup(IRepeatedAttributeGroup repeatedAttributeGroup);

        /// <summary>
        /// Creates a new repeated attribute group.
        /// </summary>
        /// <returns>New repeated attribute group.</returns>
        IRepeatedAttributeGroup CreateGroup();

        /// <summary>
        /// Removes an group from the repeated attribute collection and
        /// resets all the attributes' supported range lists.
        /// </summary>
        /// <param name="repeatedAttributeGroup">The repeated attribute group to remove from the collection.</param>
        void RemoveGroup(IRepeatedAttributeGroup repeatedAttributeGroup);

        /// <summary>
        /// Creates the view model attribute for the count attribute of the collection and returns it as an out parameter.
        /// The method returns false for collections that do not have modifiable count attributes.
        /// </summary>
        /// <param name="attributeUpdater">The attribute updater to pass to the view model attribute.</param>
        /// <param name="countViewModelAttribute">The count view model attribute to create. Out parameter.</param>
        /// <returns>True if this collection's count attribute is modifiable; otherwise false.</returns>
        bool TryCreateViewModelAttributeForCountAttribute(IAttributeUpdateStrategy attributeUpdater, out IViewModelAttribute countViewModelAttribute);

        /// <summary>
        /// In any collection whose count attribute is "modifiable" (RAGCountAttributeType::kModifiable), if any of its
        /// attributes are "available", then this collection's count attribute is also "available", and ok to update.
        /// Otherwise, this collection's count attribute is not modifiable, and should not take any value updates.
        /// </summary>
        /// <returns>True if count can be added; otherwise false.</returns>
        bool CanAddRepeatedAttributeGroup();

        /// <summary>
        /// Calls AddRepeatedAttributeGroup(); only used by the repeated attribute view.
        /// In any collection whose count attribute is "modifiable" (RAGCountAttributeType::kModifiable), if any of its
        /// attributes are "available", then this collection's count attribute is also "available", and ok to update.
        /// Otherwise, this collection's count attribute is not modifiable, and should not take any value updates.
        /// </summary>
        void AddRepeatedAttributeGroup();

        /// <summary>
        /// Creates a new RAG containing the subset of the attributes given to it through its repeatedAttributeDictionary
        /// argument that are defined in our RAG definition, sets these attributes' "viewable" state, adds it to the RepeatedAttributesCollection,
        /// increments the underlying count, and returns it.
        /// </summary>
        /// <param name="repeatedAttributeGroup">The RepeatedAttributeGroup instance to use to create a new RAG.</param>
        /// <param name="repeatedAttributeSourceManager">The repeated attribute source manager this collection is under.</param>
        void AddRepeatedAttributeGroup(IRepeatedAttributeGroup repeatedAttributeGroup, IRepeatedAttributeSourceManager repeatedAttributeSourceManager);

        /// <summary>
        /// Removes the group at the given index if the currently visible repeated attribute groups of the collection ( "Count" > 1 ).
        /// </summary>
        /// <param name="index">Index of the currently visible group to be removed.</param>
        /// <returns>True if Repeated attribute group can be deleted; false otherwise.</returns>
        bool CanDeleteRepeatedAttributeGroup(int index);

        /// <summary>
        /// Deletes the repeated attribute group at the given index if the currently visible repeated attribute groups of the collection ( "Count" > 1 ).
        /// </summary>
        /// <param name="index">Index of the currently visible group to be removed.</param>
        void DeleteRepeatedAttributeGroup(int index);

        /// <summary>
        /// Determines if this RepeatedAttributesCollection can be overwritten.
        /// You cannot overwrite a Repeated attribute collection if there is at least one visible repeated attribute group.
        /// </summary>
        /// <returns>True if Repeated attribute collection can be overwritten; false otherwise.</returns>
        bool CanOverwrite();

        /// <summary>
        /// Overwrites the current collection with the specified collection.
        /// Only the visible groups are overwritten. The Repeated attributes of the collections should be same.
        /// The Repeated Attribute group count of the other collection should be >= RepeatedAttribute
        /// group count of this collection
        /// </summary>
        /// <param name="otherRepeatedAttributesCollection">The collection that should overwrite the current collection.</param>
        /// <param name="repeatedAttributeSourceManager">The repeated attribute source manager this collection is under.</param>
        void Overwrite(IRepeatedAttributesCollection otherRepeatedAttributesCollection, IRepeatedAttributeSourceManager repeatedAttributeSourceManager);

        /// <summary>
        /// This default member always returns 0, whatever group is passed, unless an implementation
        /// gives its own.
        /// </summary>
        int GetRemovedGroupIndex(IRepeatedAttributeGroup repeatedAttributeGroup) => 0;
    }
}
