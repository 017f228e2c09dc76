// Stand-in for the driver layer's settings panel of a measurement: its settings, in the panel and in one tier-two
// item.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Shows a measurement's settings one per row.
    /// </summary>
    public sealed class MeasurementSettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        private readonly string _name;
        private readonly List<string> _attributeTags;

        /// <summary>
        /// Creates the panel of the measurement named <paramref name="name"/> with the settings of <paramref name="attributeTags"/>.
        /// </summary>
        public MeasurementSettingsPanel(string name, IEnumerable<string> attributeTags)
        {
            this._name = name;
            this._attributeTags = attributeTags.ToList();
        }

        /// <summary>
        /// Creates the rows of the settings.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(this._attributeTags.Select(tag => new[] { tag }), attributeDictionary);
        }

        /// <summary>
        /// Creates the tier-two item of the measurement, which lists the settings.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(this._name, this._name, () => tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(this._attributeTags, attributeDictionary)),
            };
        }
    }
}
