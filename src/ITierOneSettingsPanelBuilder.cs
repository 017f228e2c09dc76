using System.Collections.Generic;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interface for the tier one settings panel builder.
    /// </summary>
    public interface ITierOneSettingsPanelBuilder : ISettingsPanelBuilder
    {
        /// <summary>
        /// This function is used to create a attribute view items that have an associated Tier Two collection assigned.
        /// It will include a MahApps Tier Two button that can be used to push a custom list of controls to the Tier two settings panel.
        /// </summary>
        /// <param name="deembeddingTierTwoButton">The Miscellaneous Tier two button to be added to the Tier one view.</param>
        /// <param name="selectedPortAttribute">The driver attribute to be assigned to the created attribute action.</param>
        IEnumerable<IViewModelAttribute> CreateSelectedPortAttributeWithDeembeddingTierTwoButton(ShellToolBarButton deembeddingTierTwoButton, IDriverAttribute selectedPortAttribute);

        /// <summary>
        /// Collect view model repeated attribute captures filtered by ordered and distinct attribute tags.
        /// </summary>
        /// <param name="attributeTags">The nesting attribute tags used to filter the attributes in the created list. Attributes with the same nesting level are grouped together.</param>
        /// <param name="attributeDictionary">A dictionary of attributes from any relevent subcollections that are needed. Obtain via: instrument.GetAttributeDictionaryFromCollection(attributeCollection)</param>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> attributeTags, Dictionary<string, IDriverAttribute> attributeDictionary);

        #region SettingsPanelItemHeaderListItem Methods
        /// <summary>
        /// Create view model attributes for a repeated header.
        /// </summary>
        /// <param name="attributeTag">The attribute tag used to filter the header in the created attributes.</param>
        /// <param name="attributeDictionary">A dictionary of attributes from any relevent subcollections that are needed. Obtain via: instrument.GetAttributeDictionaryFromCollection(attributeCollection)</param>
        /// <returns>An view model attribute for the SettingsPanelItemHeaderListItem.</returns>
        IViewModelAttribute CreateHeaderViewModelAttributeFromTag(string attributeTag, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Collect view model repeated attribute captures filtered by ordered and distinct attribute tags.
        /// </summary>
        /// <param name="indexTag">Need to obtain the index attributes uses this as a string tag.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of repeated capabilities indexed by their name.</param>
        /// <param name="attributeTags">The nesting attribute tags used to filter the attributes in the created list. Attributes with the same nesting level are grouped together.</param>
        /// <param name="hasSeparator">If true, an extra SettingsPanelItemHeaderListItem will be inserted above the associated header.</param>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<IEnumerable<string>> attributeTags, bool hasSeparator);
        #endregion
    }
}
