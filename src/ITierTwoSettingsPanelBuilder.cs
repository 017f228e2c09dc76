using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interface for the tier two settings panel builder.
    /// </summary>
    public interface ITierTwoSettingsPanelBuilder : ISettingsPanelBuilder
    {
        #region RepeatedCapabilityUI Methods
        /// <summary>
        /// Use this function to add support for repeated capabilities (multi-device) in a Tier two list item.
        /// It adds a custom 'property tab' Tier two list item that allows a user to select one device for their tier one settings in T985 and higher.
        /// </summary>
        /// <param name="tierTwoListItemDisplayName">The display name of the associated tier two list item.</param>
        /// <param name="treeRootNodeName">Provides a label for the root node in the custom tree view.</param>
        /// <param name="repeatedAttributesCollections">The various repeated attributes collections to be appended underneath the root node in the tree view. Should only be one collection per list item for proper functionality.</param>
        /// <param name="rootTreeItemViewModelAttributesCreator">Callback that defines which capabilities appear on each tree node collection.</param>
        IInstrumentPanelsTierTwoListItem CreateRepeatedCapabilityUI(string tierTwoListItemDisplayName, string treeRootNodeName, IReadOnlyCollection<IRepeatedAttributesCollection> repeatedAttributesCollections, ViewModelAttributeListCreatorDelegate rootTreeItemViewModelAttributesCreator);
        #endregion

        /// <summary>
        /// Create view model attributes to suppport composite controls that either use Auto attribute as Primary (Multi-Point Noise cal) or Primary attribute as Auto (Trace config settings)
        /// </summary>
        /// <param name="attributeCollectionDictionary">The dictionary of attribute collections, obtained using leagcy method, InstrumentMemento.Instrument.GetRepeatedCapabilitiesGroups()</param>
        /// <param name="indexTag">The index tag used to differentiate attributes</param>
        /// <param name="autoAndPrimaryAttributeTags">A collection of paired attribute tags to represent which attributes are used as Auto and Primary in the custom control. Use the Primary attribute tag.</param>
        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributesFromCollection(Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, string indexTag, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags);

        #region SettingsPanelGroup Methods
        /// <summary>
        /// Use this function to organize settings panel attribute view items into SettingsPanelGroups.
        /// </summary>
        /// <param name="attributeDictionary">A dictionary of attributes from any relevent subcollections that are needed. Obtain via: instrument.GetAttributeDictionaryFromCollection(attributeCollection)</param>
        /// <param name="attributeTagsByGroup">Categories the they contains a list of attributes tags to be used by all of the categories. The tags are passed along to CreateAttributesFromTags to be filtered.</param>
        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IDictionary<string, IList<string>> attributeTagsByGroup);

        /// <summary>
        /// Use this function to create view model attributes filtered by unordered and distinct set of attribute tags.
        /// </summary>
        /// <param name="attributeTags">The attribute tags used to filter the attributes in the created list.</param>
        /// <param name="attributeDictionary">A dictionary of attributes from any relevent subcollections that are needed. Obtain via: instrument.GetAttributeDictionaryFromCollection(attributeCollection)</param>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> attributeTags, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Use this function to put attribute view items in their own group.
        /// </summary>
        /// <param name="labelText">The label for the group.</param>
        /// <param name="attributeList">The attribute list for the list item.</param>
        IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string labelText, IEnumerable<IViewModelAttribute> attributeList);
        #endregion
    }
}
