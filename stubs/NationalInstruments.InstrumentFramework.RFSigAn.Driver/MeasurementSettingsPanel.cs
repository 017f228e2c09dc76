// Stand-in for the driver layer's settings panel of a measurement: its settings and the selected group of the
// repeated settings it measures, in the panel and in one tier-two item.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Shows a measurement's settings one per row, then the settings of the selected group of the repeated settings it
    /// measures, when it has them.
    /// </summary>
    public sealed class MeasurementSettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        private readonly string _name;
        private readonly List<string> _attributeTags;
        private readonly string _collectionIndexTag;
        private readonly List<string> _collectionAttributeTags;

        /// <summary>
        /// Creates the panel of the measurement named <paramref name="name"/> with the settings of
        /// <paramref name="attributeTags"/>, and those of <paramref name="collectionAttributeTags"/> in the repeated
        /// settings whose index has <paramref name="collectionIndexTag"/>, when that is given.
        /// </summary>
        public MeasurementSettingsPanel(string name, IEnumerable<string> attributeTags, string collectionIndexTag = null, IEnumerable<string> collectionAttributeTags = null)
        {
            this._name = name;
            this._attributeTags = attributeTags.ToList();
            this._collectionIndexTag = collectionIndexTag;
            this._collectionAttributeTags = collectionAttributeTags?.ToList();
        }

        /// <summary>
        /// Creates the rows of the settings, then, after a separator, one row of the selected group's settings.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            var viewModelAttributes = tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(this._attributeTags.Select(tag => new[] { tag }), attributeDictionary);
            return this._collectionIndexTag == null
                ? viewModelAttributes
                : viewModelAttributes.Concat(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromCollection(this._collectionIndexTag, attributeCollectionDictionary, new[] { this._collectionAttributeTags }, true));
        }

        /// <summary>
        /// Creates the tier-two item of the measurement, which lists the settings, then the selected group's settings.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(this._name, this._name, () => this._collectionIndexTag == null
                    ? tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(this._attributeTags, attributeDictionary)
                    : tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(this._attributeTags, attributeDictionary)
                        .Concat(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(this._collectionIndexTag, attributeCollectionDictionary, this._collectionAttributeTags))),
            };
        }
    }
}
