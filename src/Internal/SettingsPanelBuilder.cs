using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Shared part of the tier-one and tier-two settings panel builders. It turns driver
    /// attributes into view model attributes for the instrument, builds the list mode, composite
    /// and custom visual items, and opens the popups and dialogs that the driver's panels ask for.
    /// </summary>
    internal abstract class SettingsPanelBuilder : ISettingsPanelBuilder
    {
        protected SettingsPanelBuilder(IInstrumentViewModelInternal instrumentViewModel)
        {
            InstrumentViewModel = instrumentViewModel;
        }

        /// <summary>
        /// Attribute changes from the built panel are applied by the instrument.
        /// </summary>
        public IAttributeUpdateStrategy UpdateStrategy => InstrumentViewModel.Instrument;

        protected IInstrumentViewModelInternal InstrumentViewModel { get; }

        /// <inheritdoc />
        public abstract IViewModelAttribute CreateCountViewModelAttributeFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <inheritdoc />
        public abstract IEnumerable<IViewModelAttribute> CreateListModeControlViewModelAttributes(IList<ListModeControlColumnParameters> listModeControlColumnParameters);

        /// <inheritdoc />
        public abstract IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <inheritdoc />
        public abstract IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> attributeTags);

        /// <inheritdoc />
        public abstract IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags);

        /// <summary>
        /// Opens the de-embedding popup as a modal window; its OK loads the chosen S2P file into
        /// the active table of the selected port.
        /// </summary>
        public void CreateDeembeddingPopup(IEnumAttribute<Port> selectedPortAttribute, IEnumAttribute<string> activeTableNameAttribute, bool isInterpolationTypeSupported)
        {
            var deembeddingPopUpViewModel = new DeembeddingPopUpViewModel(InstrumentViewModel, selectedPortAttribute, activeTableNameAttribute)
            {
                IsInterpolationTypeSupported = isInterpolationTypeSupported
            };
            new DeembeddingPopUpView(deembeddingPopUpViewModel) { Owner = System.Windows.Application.Current?.MainWindow }.ShowDialog();
        }

        /// <inheritdoc />
        public IDisposable CreateDisposableViewModelActionList(params IViewModelAttributeActionListProvider[] viewModelAttributeActionListProvider)
        {
            return InstrumentViewModel.CreateDisposableViewModelActionList(viewModelAttributeActionListProvider);
        }

        /// <summary>
        /// Opens the reference waveform popup as a modal window. The attributes must be the file
        /// name (string), idle duration present (Boolean), signal type (enum) and download
        /// waveform (Boolean) attributes, in that order.
        /// </summary>
        public void CreateReferenceWaveformPopup(IDriverAttribute fileNameAttribute, IDriverAttribute idleDurationPresentAttribute,
             IDriverAttribute signalTypeAttribute, IDriverAttribute downloadWaveformAttribute)
        {
            var referenceWaveformPopupViewModel = new ReferenceWaveformPopupViewModel(
                InstrumentViewModel.Instrument,
                (IStringAttribute)fileNameAttribute,
                (IBooleanAttribute)idleDurationPresentAttribute,
                (IEnumAttribute<long>)signalTypeAttribute,
                (IBooleanAttribute)downloadWaveformAttribute);
            new ReferenceWaveformPopupView(referenceWaveformPopupViewModel) { Owner = System.Windows.Application.Current?.MainWindow }.ShowDialog();
        }

        /// <summary>
        /// Opens a file dialog for a TDMS file, starting from the current path. The file does not
        /// have to exist, so a new file can be named for an export. A chosen path is written to the
        /// attribute through the instrument; a cancelled dialog leaves the attribute unchanged.
        /// </summary>
        public void CreateTDMSFileDialog(IStringAttribute filePathAttribute, string dialogTitle)
        {
            var fileDialog = new OpenFileDialog
            {
                Title = dialogTitle,
                FileName = filePathAttribute.CurrentValue,
                AddExtension = true,
                CheckFileExists = false,
                DefaultExt = "tdms",
                Filter = Strings.TDMS + "|*.tdms",
                ValidateNames = false
            };

            if (fileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(fileDialog.FileName))
            {
                return;
            }

            InstrumentViewModel.Instrument.UpdateHardwareWithAction(filePathAttribute.CreateUpdateAction(fileDialog.FileName, null));
        }

        /// <summary>
        /// Makes one group per entry, named after its key, holding the attributes of its tags in
        /// order. Every tag must be in the dictionary.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IDictionary<string, IList<string>> attributeTagsByGroup)
        {
            var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(UpdateStrategy);
            foreach (var attributeTagsOfGroup in attributeTagsByGroup)
            {
                using (viewModelAttributeBuilder.AddGroup(attributeTagsOfGroup.Key))
                {
                    CreateViewModelAttributes(attributeTagsOfGroup.Value.Select(tag => attributeDictionary[tag]), viewModelAttributeBuilder, InstrumentViewModel, viewModelAttributeBuilder.AddCustomItem, false);
                }
            }

            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Puts the view model attributes, in order, into one group with the label.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string labelText, IEnumerable<IViewModelAttribute> attributeList)
        {
            var viewModelAttributeBuilder = new TierTwoViewModelAttributeBuilder(UpdateStrategy);
            using (viewModelAttributeBuilder.AddGroup(labelText))
            {
                foreach (var viewModelAttribute in attributeList)
                {
                    viewModelAttributeBuilder.AddItem(viewModelAttribute);
                }
            }

            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Creates the view and hands it the view model that the creator makes for this instrument.
        /// </summary>
        public TView CreateSettingsPanelCustomView<TView, TViewModel>(Func<IInstrumentViewModel, TViewModel> viewModelCreator) where TView : ISettingsPanelCustomView<TViewModel>, new()
        {
            var view = new TView();
            view.Initialize(viewModelCreator(InstrumentViewModel));
            return view;
        }

        /// <summary>
        /// Adds the list mode control to the builder in the way of the tier.
        /// </summary>
        protected abstract void AddListModeItem(FrameworkElement listModeControl, ref IViewModelAttributeBuilder viewModelAttributeBuilder);

        /// <summary>
        /// Builds one list mode control for the columns and returns the items of the builder.
        /// </summary>
        protected IEnumerable<IViewModelAttribute> CreateListModeControlViewModelAttributes(TierTwoViewModelAttributeBuilder viewModelAttributeBuilder, IList<ListModeControlColumnParameters> listModeControlColumnParameters)
        {
            var listModeControl = new ListModeControl(new ListModeControlViewModel(InstrumentViewModel, listModeControlColumnParameters));
            IViewModelAttributeBuilder builder = viewModelAttributeBuilder;
            AddListModeItem(listModeControl, ref builder);
            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Each (primary, auto) pair becomes one group holding the auto attribute and then the
        /// primary attribute, named after the primary attribute. Both tags must be in the
        /// dictionary.
        /// </summary>
        protected IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(TierTwoViewModelAttributeBuilder viewModelAttributeBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags)
        {
            foreach (var (primaryAttributeTag, autoAttributeTag) in autoAndPrimaryAttributeTags)
            {
                var primaryAttribute = attributeDictionary[primaryAttributeTag];
                var autoAttribute = attributeDictionary[autoAttributeTag];
                using (viewModelAttributeBuilder.AddGroup(primaryAttribute.Label))
                {
                    viewModelAttributeBuilder.AddItem(autoAttribute.CreateViewModelAttribute(UpdateStrategy));
                    viewModelAttributeBuilder.AddItem(primaryAttribute.CreateViewModelAttribute(UpdateStrategy));
                }
            }

            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Adds one item per attribute, in order. An attribute with a custom visual strategy (an
        /// action attribute, or an attribute with its own strategy) gets its custom visual through
        /// <paramref name="addCustomItem"/>, aligned with labelled neighbours when
        /// <paramref name="alignCustomVisuals"/> is set; every other attribute gets its own view
        /// model attribute.
        /// </summary>
        protected IEnumerable<IViewModelAttribute> CreateViewModelAttributes(IEnumerable<IDriverAttribute> attributes, TierTwoViewModelAttributeBuilder viewModelAttributeBuilder,
            IInstrumentViewModel instrumentViewModel, Action<FrameworkElement, GridLength> addCustomItem, bool alignCustomVisuals)
        {
            foreach (var attribute in attributes)
            {
                CreateCustomVisualDelegate createCustomVisual = null;
                Func<FrameworkElement, FrameworkElement> alignCustomVisual = null;
                if (attribute is ActionAttribute actionAttribute && actionAttribute.CustomVisualStrategy != null)
                {
                    createCustomVisual = actionAttribute.CustomVisualStrategy.CreateCustomVisual;
                    alignCustomVisual = actionAttribute.CustomVisualStrategy.AlignCustomVisual;
                }
                else if (attribute is ICustomVisualAttribute customVisualAttribute && customVisualAttribute.CustomVisualStrategy != null)
                {
                    createCustomVisual = customVisualAttribute.CustomVisualStrategy.CreateCustomVisual;
                    alignCustomVisual = customVisualAttribute.CustomVisualStrategy.AlignCustomVisual;
                }

                if (createCustomVisual == null)
                {
                    viewModelAttributeBuilder.AddItem(attribute.CreateViewModelAttribute(UpdateStrategy));
                    continue;
                }

                // The action strategy finds its action through an ActionViewModelAttribute, so an
                // action attribute gets one rather than its plain view model attribute.
                var viewModelAttribute = attribute is ActionAttribute action
                    ? new ActionViewModelAttribute(UpdateStrategy, action, null, action.Label)
                    : attribute.CreateViewModelAttribute(UpdateStrategy);
                Action<FrameworkElement, GridLength> addCustomVisual = alignCustomVisuals
                    ? (customVisual, rowHeight) => addCustomItem(alignCustomVisual(customVisual), rowHeight)
                    : addCustomItem;
                createCustomVisual(addCustomVisual, instrumentViewModel, viewModelAttribute);
            }

            return viewModelAttributeBuilder.ViewModelAttributes;
        }

        /// <summary>
        /// Returns the attributes of the collection at its current index whose tags are listed, in
        /// the order of the tags; a tag with no attribute at that index is skipped.
        /// </summary>
        protected static IEnumerable<IDriverAttribute> FilterRepeatedAttributesBasedOnIndex(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> attributeTags)
        {
            var attributes = attributeCollectionDictionary[indexTag].CollectAttributesForCurrentIndex().ToList();
            return attributeTags.SelectMany(tag => attributes.Where(attribute => attribute.Tag == tag)).ToList();
        }
    }
}
