using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Builds the view model attributes that the mode and measurement panels place in the tier-one
    /// settings panel. Controls in a tier-one row stand side by side, so custom visuals are aligned
    /// with their labelled neighbours.
    /// </summary>
    internal sealed class TierOneSettingsPanelBuilder : SettingsPanelBuilder, ITierOneSettingsPanelBuilder
    {
        public TierOneSettingsPanelBuilder(IInstrumentViewModelInternal instrumentViewModel) : base(instrumentViewModel)
        {
        }

        /// <summary>
        /// The port control comes first; the de-embedding button follows it when there is one.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateSelectedPortAttributeWithDeembeddingTierTwoButton(ShellToolBarButton deembeddingTierTwoButton, IDriverAttribute selectedPortAttribute)
        {
            var viewModelAttributeBuilder = CreateViewModelAttributeBuilder();
            viewModelAttributeBuilder.AddItem(selectedPortAttribute.CreateViewModelAttribute(UpdateStrategy));
            if (deembeddingTierTwoButton != null)
            {
                viewModelAttributeBuilder.AddCustomItem(deembeddingTierTwoButton, GridLength.Auto);
            }

            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Each inner list of tags gives one entry: a single attribute stands alone, several are
        /// grouped together. Every tag must be in the dictionary.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> attributeTags, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            foreach (var nestingLevelTags in attributeTags)
            {
                var levelViewModelAttributes = CreateViewModelAttributes(nestingLevelTags.Select(tag => attributeDictionary[tag]), CreateViewModelAttributeBuilder()).ToList();
                if (levelViewModelAttributes.Count == 1)
                {
                    viewModelAttributes.Add(levelViewModelAttributes[0]);
                }
                else if (levelViewModelAttributes.Count > 1)
                {
                    var group = ViewModelAttributeFactory.CreateGroupViewModelAttribute(string.Empty, false, true, null, new HelpSource());
                    group.Children = levelViewModelAttributes;
                    viewModelAttributes.Add(group);
                }
            }

            return viewModelAttributes;
        }

        /// <inheritdoc />
        public IViewModelAttribute CreateHeaderViewModelAttributeFromTag(string attributeTag, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return attributeDictionary[attributeTag].CreateViewModelAttribute(UpdateStrategy);
        }

        /// <summary>
        /// Uses the attributes of the collection at its current index. With
        /// <paramref name="hasSeparator"/> set, a separator comes before them.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<IEnumerable<string>> attributeTags, bool hasSeparator)
        {
            var attributeDictionary = attributeCollectionDictionary[indexTag].CollectAttributesForCurrentIndex().ToDictionary(attribute => attribute.Tag);
            var viewModelAttributes = new List<IViewModelAttribute>();
            if (hasSeparator)
            {
                viewModelAttributes.Add(new CustomVisualViewModelAttribute(new Separator(), GridLength.Auto));
            }

            viewModelAttributes.AddRange(CreateViewModelAttributesFromTags(attributeTags, attributeDictionary));
            return viewModelAttributes;
        }

        /// <inheritdoc />
        public override IViewModelAttribute CreateCountViewModelAttributeFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Without a count attribute a collapsed placeholder keeps the slot filled without
            // showing anything.
            return attributeCollectionDictionary[indexTag].TryCreateViewModelAttributeForCountAttribute(UpdateStrategy, out var viewModelAttribute)
                ? viewModelAttribute
                : new CustomVisualViewModelAttribute(new ContentControl { Visibility = Visibility.Collapsed }, GridLength.Auto);
        }

        /// <inheritdoc />
        public override IEnumerable<IViewModelAttribute> CreateListModeControlViewModelAttributes(IList<ListModeControlColumnParameters> listModeControlColumnParameters)
        {
            return CreateListModeControlViewModelAttributes(CreateViewModelAttributeBuilder(), listModeControlColumnParameters);
        }

        /// <inheritdoc />
        public override IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return CreateViewModelAttributes(attributeCollectionDictionary[indexTag].CollectAttributesForCurrentIndex(), CreateViewModelAttributeBuilder());
        }

        /// <inheritdoc />
        public override IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> attributeTags)
        {
            return CreateViewModelAttributes(FilterRepeatedAttributesBasedOnIndex(indexTag, attributeCollectionDictionary, attributeTags), CreateViewModelAttributeBuilder());
        }

        /// <inheritdoc />
        public override IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags)
        {
            return CreateAutoCompositeViewModelAttributes(CreateViewModelAttributeBuilder(), attributeDictionary, autoAndPrimaryAttributeTags);
        }

        /// <inheritdoc />
        protected override void AddListModeItem(FrameworkElement listModeControl, ref IViewModelAttributeBuilder viewModelAttributeBuilder)
        {
            ((ITierTwoViewModelAttributeBuilder)viewModelAttributeBuilder).AddCustomItem(listModeControl, GridLength.Auto);
        }

        private IEnumerable<IViewModelAttribute> CreateViewModelAttributes(IEnumerable<IDriverAttribute> attributes, TierTwoViewModelAttributeBuilder viewModelAttributeBuilder)
        {
            return CreateViewModelAttributes(attributes, viewModelAttributeBuilder, InstrumentViewModel, viewModelAttributeBuilder.AddCustomItem, true);
        }

        /// <summary>
        /// The host's list builder only collects the items; the tier-one panel lays them out.
        /// </summary>
        private TierTwoViewModelAttributeBuilder CreateViewModelAttributeBuilder()
        {
            return new TierTwoViewModelAttributeBuilder(UpdateStrategy);
        }
    }
}
