using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System.Windows.Controls;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Base interface for the builder pattern used to create the settings panel.
    /// </summary>
    public interface ISettingsPanelBuilder
    {
        /// <summary>
        /// Controls how attribute changes coming from the built panel are applied.
        /// </summary>
        IAttributeUpdateStrategy UpdateStrategy { get; }

        /// <summary>
        /// This method is to support multi-device infrastructure. Currently, not all the OMI support this feature.
        /// Number of Repeated Capabilities will be displayed in the settings panel using this attribute
        /// that's why calling this also sets the attribute's Viewable property to True
        /// Need to call creation of this attribute before any repeated capabilities are created if they exist.
        /// </summary>
        /// <param name="indexTag">Need to obtain the index attributes uses this as a string tag.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of dependent parent attributes.</param>
        IViewModelAttribute CreateCountViewModelAttributeFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Use to create the deembedding tables popup
        /// </summary>
        void CreateDeembeddingPopup(IEnumAttribute<Port> selectedPortAttribute, IEnumAttribute<string> activeTableNameAttribute, bool isInterpolationTypeSupported);

        /// <summary>
        /// Used to create an IDisposable returned by the add method from the ViewModelAttributeActionList
        /// </summary>
        /// <param name="viewModelAttributeActionListProvider">The list of avmal presenting attributes the disposable object should manage removing the actions from.</param>
        /// <returns>A disposable view model action list object.</returns>
        IDisposable CreateDisposableViewModelActionList(params IViewModelAttributeActionListProvider[] viewModelAttributeActionListProvider);

        /// <summary>
        /// Use to create the List mode DataGrid controls.
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateListModeControlViewModelAttributes(IList<ListModeControlColumnParameters> listModeControlColumnParameters);

        /// <summary>
        /// Use to create the reference waveform popup.
        /// </summary>
        /// <param name="fileNameAttribute"/>
        /// <param name="idleDurationPresentAttribute"/>
        /// <param name="signalTypeAttribute"/>
        /// <param name="downloadWaveformAttribute"/>
        void CreateReferenceWaveformPopup(IDriverAttribute fileNameAttribute, IDriverAttribute idleDurationPresentAttribute,
             IDriverAttribute signalTypeAttribute, IDriverAttribute downloadWaveformAttribute);


        /// <summary>
        /// Use to create the import-export dialog control
        /// </summary>
        void CreateTDMSFileDialog(IStringAttribute filePathAttribute, string dialogTitle);

        /// <summary>
        /// Collect view model repeated attribute captures.
        /// </summary>
        /// <param name="indexTag">Need to obtain the index attributes uses this as a string tag.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of repeated capabilities indexed by their name.</param>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        /// <summary>
        /// Collect view model repeated attributes captures filtered by ordered and distinct attribute tags.
        /// </summary>
        /// <param name="indexTag">Need to obtain the index attributes uses this as a string tag.</param>
        /// <param name="attributeCollectionDictionary">The dictionary of repeated capabilities indexed by their name.</param>
        /// <param name="attributeTags">The attribute tags used to filter the attributes in the created list.</param>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, IEnumerable<string> attributeTags);

        /// <summary>
        /// Creates a custom view for a settings panel item.
        /// </summary>
        /// <typeparam name="TView">The view class. Must implement <see cref="ISettingsPanelCustomView{TViewModel}"/>.</typeparam>
        /// <typeparam name="TViewModel">The view model class that will be passed to the view to initialize it.</typeparam>
        /// <param name="viewModelCreator">A delegate to create the view model. The callback is passed the instrument view model.</param>
        /// <returns>The created view.</returns>
        TView CreateSettingsPanelCustomView<TView, TViewModel>(Func<IInstrumentViewModel, TViewModel> viewModelCreator) where TView : ISettingsPanelCustomView<TViewModel>, new();

        /// <summary>
        /// Create view model attributes to suppport composite controls that either use Auto attribute as Primary (Multi-Point Noise cal) or Primary attribute as Auto (Trace config settings)
        /// </summary>
        /// <param name="attributeDictionary">A dictionary of attributes from any relevent subcollections that are needed. Obtain via: instrument.GetAttributeDictionaryFromCollection(attributeCollection)</param>
        /// <param name="autoAndPrimaryAttributeTags">A collection of paired attribute tags to represent which attributes are used as Auto and Primary in the custom control. Use the Primary attribute tag.</param>
        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string primaryAttributeTag, string autoAttributeTag)> autoAndPrimaryAttributeTags);
    }
}
