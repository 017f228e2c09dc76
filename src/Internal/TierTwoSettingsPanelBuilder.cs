/*
 * Builds view-model attributes for second-tier settings panels; each method creates a fresh
 * TierTwoViewModelAttributeBuilder for the instrument and hands it to base-class helpers together
 * with the chosen driver attributes. Attributes are picked either by tag from a dictionary or from
 * a repeated-attribute collection at its current index, looked up by index tag.
 * CreateRepeatedCapabilityUI defers all of its work to a delegate, so the repeated-capability tree
 * is built only when the list item asks for its second-tier attributes, using the memento manager
 * given at construction.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	internal sealed class TierTwoSettingsPanelBuilder : SettingsPanelBuilder, ITierTwoSettingsPanelBuilder
	{
		/// <summary>
		/// Passed to every RepeatedCapabilityUIBuilder that this class creates.
		/// </summary>
		private readonly TierTwoMementoManager _tierTwoMementoManager;

		public TierTwoSettingsPanelBuilder(IInstrumentViewModelInternal instrumentViewModel, TierTwoMementoManager tierTwoMementoManager) : base(instrumentViewModel)
		{
			_tierTwoMementoManager = tierTwoMementoManager;
		}

		public IInstrumentPanelsTierTwoListItem CreateRepeatedCapabilityUI(string tierTwoListItemDisplayName, string treeRootNodeName, IReadOnlyCollection<IRepeatedAttributesCollection> repeatedAttributesCollections, ViewModelAttributeListCreatorDelegate rootTreeItemViewModelAttributesCreator)
		{
			// A new RepeatedCapabilityUIBuilder is made on every invocation of this delegate,
			// using the captured arguments, rather than once when the list item is created.
			ViewModelAttributeListCreatorDelegate secondTierViewModelAttributesCreator = () =>
			{
				var repeatedCapabilityUIBuilder = new RepeatedCapabilityUIBuilder(InstrumentViewModel, _tierTwoMementoManager);
				return repeatedCapabilityUIBuilder.Build(tierTwoListItemDisplayName, treeRootNodeName, repeatedAttributesCollections, rootTreeItemViewModelAttributesCreator);
			};
			// The first-tier creator yields nothing, so all controls for this item come from the
			// second-tier delegate.
			return InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
				tierTwoListItemDisplayName, 
				tierTwoListItemDisplayName, 
				() => Enumerable.Empty<IViewModelAttribute>(), 
				secondTierViewModelAttributesCreator, 
				true);
		}

		/// <inheritDoc />
		public override IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags)
		{
			// Supplies the tier-two builder to the base helper of the same name.
			return CreateAutoCompositeViewModelAttributes(new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument), attributeDictionary, autoAndPrimaryAttributeTags);
		}

		/// <inheritDoc />
		public IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributesFromCollection(Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, string indexTag, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags)
		{
			// Throws KeyNotFoundException if indexTag is absent, and ToDictionary throws if two
			// attributes at the current index share a tag.
			var attributeDictionary = attributeCollectionDictionary[indexTag].CollectAttributesForCurrentIndex(true).ToDictionary(attribute => attribute.Tag, attribute => attribute);

			// Continues through the dictionary overload above, so the tier-two builder is used
			// here too.
			return CreateAutoCompositeViewModelAttributes(attributeDictionary, autoAndPrimaryAttributeTags);
		}

		/// <inheritDoc />
		public override IEnumerable<IViewModelAttribute> CreateListModeControlViewModelAttributes(IList<ListModeControlColumnParameters> listModeControlColumnParameters)
		{
			return CreateListModeControlViewModelAttributes(new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument), listModeControlColumnParameters);
		}

		/// <inheritDoc />
		protected override void AddListModeItem(System.Windows.FrameworkElement listModeControl, ref IViewModelAttributeBuilder viewModelAttributeBuilder)
		{
			((ITierTwoViewModelAttributeBuilder)viewModelAttributeBuilder).AddCustomItem(listModeControl, new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto));
		}

		/// <inheritDoc />
		public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> attributeTags, Dictionary<string, IDriverAttribute> attributeDictionary)
		{

			// Select is lazy, so a tag missing from the dictionary throws KeyNotFoundException
			// only when the attributes are enumerated, and each enumeration repeats the lookups.
			var attributes = attributeTags.Select(x => attributeDictionary[x]);

			var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument);
			// The custom-item callback is bound to the same builder instance, so custom items land
			// in the same list as ordinary ones.
			return CreateViewModelAttributes(attributes, viewModelAttributeBuilder, InstrumentViewModel, viewModelAttributeBuilder.AddCustomItem, false);
		}

		/// <inheritDoc />
		public override IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
		{
			// Throws KeyNotFoundException if indexTag isn't a key; takes every attribute at the
			// collection's current index.
			var attributes = attributeCollectionDictionary[indexTag].CollectAttributesForCurrentIndex();

			var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument);
			return CreateViewModelAttributes(attributes, viewModelAttributeBuilder, InstrumentViewModel, viewModelAttributeBuilder.AddCustomItem, false);
		}

		/// <inheritDoc />
		public override IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> attributeTags)
		{
			// Differs from the overload above only in how attributes are chosen; the building step
			// is the same.
			var attributes = FilterRepeatedAttributesBasedOnIndex(indexTag, attributeCollectionDictionary, attributeTags);

			var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument);
			return CreateViewModelAttributes(attributes, viewModelAttributeBuilder, InstrumentViewModel, viewModelAttributeBuilder.AddCustomItem, false);
		}

		/// <inheritDoc />
		public override IViewModelAttribute CreateCountViewModelAttributeFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
		{
			var repeatedAttributesCollection = attributeCollectionDictionary[indexTag];
			var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(InstrumentViewModel.Instrument);
			// If the collection can supply a count control it is added; otherwise a collapsed
			// placeholder takes its place, so the method still has an item to return.
			if (repeatedAttributesCollection.TryCreateViewModelAttributeForCountAttribute(InstrumentViewModel.Instrument, out var viewModelAttribute))
			{
				viewModelAttributeBuilder.AddItem(viewModelAttribute);
			}
			else
			{
				AddInvisibleControl(viewModelAttributeBuilder);
			}

			// The builder is new to this call, so First() returns the item that one of the two
			// branches added.
			return viewModelAttributeBuilder.ViewModelAttributes.First();
		}

		private void AddInvisibleControl(ITierTwoViewModelAttributeBuilder viewModelAttributeBuilder)
        {
			// Collapsed rather than Hidden, so the placeholder takes no layout space, and Auto
			// height lets its row shrink to fit.
			viewModelAttributeBuilder.AddCustomItem(new System.Windows.Controls.ContentControl() { Visibility = System.Windows.Visibility.Collapsed }, System.Windows.GridLength.Auto);
		}

		private static readonly System.Windows.GridLength _tierTwoRowHeight = InstrumentPanelsResources.Instance.Get<System.Windows.GridLength>("TierTwoRowHeight");
	}
}
