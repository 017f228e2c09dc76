/*
 * Builds a WPF table of instrument results and rebuilds it on demand, with scalar, repeated and
 * array sections. It keeps the attribute action lists registered with the instrument view model in
 * step with each rebuild. Construction seeds the index attributes from the stored selected
 * indices. InitializeView then creates the index selector view models, writes the selection back
 * to the instrument if it differs, builds the table and records which attributes decide result
 * availability. A rebuild follows a filter option's all-selections-updated notification, an index
 * selector change, an attribute collection resize, or a change in viewability among the
 * availability-determining attributes. Each rebuild first unregisters the previous action lists,
 * and FinalizeViewModel unregisters them at teardown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class TableResultsContainerViewModel : BaseViewModel, IResultViewModel, 
        IFinalizeViewModelObserver, IInstrumentAttributeObserver, IAttributeCollectionObserver, IIndexSelectorObserver
    {
        #region Fields
        /// <summary>
        /// Provides the instrument used to create result attributes, and registers action lists and
        /// applies hardware updates.
        /// </summary>
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IResultsTablesGrouping _resultsTablesGrouping;
        private FrameworkElement _tableResultView;
        /// <summary>
        /// Holds the viewability of each availability-determining attribute as of the last check.
        /// It starts empty, so the first check that finds any attributes counts as a change.
        /// </summary>
        private IList<bool> _resultsAvailabilityList = new List<bool>();
        private readonly IResultOptionItemViewModel _resultOptionItemViewModel;
        /// <summary>
        /// Holds the action lists registered for the current table. Each clear replaces it with a
        /// new list after unregistering the old entries, so only the current table's lists stay
        /// registered.
        /// </summary>
        private IList<IViewModelAttributeActionList> _tableResultsViewPanelActionLists;
        /// <summary>
        /// The current values of these attributes pick which repeated results are shown. Their
        /// values, in order, are what gets written into _selectedIndicesArrayAttribute.
        /// </summary>
        private IEnumerable<IEnumAttribute<int>> _indexAttributes;
        private IEnumerable<IIndexSelectorViewModel> _indexSelectorViewModels;
        /// <summary>
        /// This stays null until InitializeView runs, and CheckForRecreateResultViewModels
        /// intersects the changed attributes against it.
        /// </summary>
        private IEnumerable<IAttribute> _attributesDeterminingResultsAvailabilityList;
        private IArrayAttribute<int> _selectedIndicesArrayAttribute;
        #endregion

        public TableResultsContainerViewModel(IInstrumentViewModel instrumentViewModel, IResultsTablesGrouping resultsTablesGrouping, IArrayAttribute<int> selectedIndicesArrayAttribute)
        {
            _instrumentViewModel = instrumentViewModel;
            _resultsTablesGrouping = resultsTablesGrouping;
            // _indexAttributes must be set before InitializeView, because UpdateIndexAttributes
            // treats it as the old attributes whose values are carried onto the newly created
            // ones.
            _indexAttributes = _resultsTablesGrouping.UpdateIndexAttributes(selectedIndicesArrayAttribute.CurrentValue);
            _resultOptionItemViewModel = new ResultOptionItemViewModel();
            _resultOptionItemViewModel.PropertyChanged += ResultOptionItemViewModel_PropertyChanged;
            InitializeView(selectedIndicesArrayAttribute);
        }

        private void ResultOptionItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the aggregate AllSelectionsUpdated notification triggers a rebuild, so other
            // property changes on the options view model leave the table as it is.
            if (e.PropertyName.Equals(Internal.ResultOptionItemViewModel.AllSelectionsUpdated))
            {
                CreateAndPopulateTableResultView();
            }
        }

        public FrameworkElement TableResultView
        {
            get 
            { 
                return _tableResultView;
            }
            set
            {
                // This compares by reference, so assigning the element already shown raises no
                // notification.
                if (value != _tableResultView)
                {
                    _tableResultView = value;
                    NotifyPropertyChanged("TableResultView");
                }
            }
        }

        public IResultOptionItemViewModel ResultOptionItemViewModel
        {
            get
            {
                return _resultOptionItemViewModel;
            }
        }

        public IEnumerable<IIndexSelectorViewModel> IndexSelectors
        {
            get
            {
                return _indexSelectorViewModels;
            }
            set
            {
                // UpdateIndexAttributes assigns a new list every time, so each call raises
                // IndexSelectors notification even when the contents match.
                if (value != _indexSelectorViewModels)
                {
                    _indexSelectorViewModels = value;
                    NotifyPropertyChanged("IndexSelectors");
                }
            }
        }

        #region IResultViewModel Implementation
        public UserControl CreateResultView()
        {
            return new TableResultsContainerView(this);
        }

        /// <summary>
        /// When the filter-results toggle is off, no option views are returned. When it is on, a
        /// one-pixel-minimum separator comes first, followed by the filter options view.
        /// </summary>
        public IEnumerable<UserControl> CreateResultsOptionsView()
        {
            if (!IFRFSigAnFeatureToggles.IsFilterResultsEnabled)
                return Enumerable.Empty<UserControl>();
            Rectangle separator = new Rectangle { Style = (Style)RFSigAnResources.GetReference()[("TraceLegendSeparator")] };
            var verticalSeparatorView = new UserControl()
            {
                Content = separator,
                DataContext = this,
                MinWidth = 1,
                Margin = new Thickness(5, 5, 5, 5)

            };
            return new UserControl[] { verticalSeparatorView, new TableResultsOptionsView(this) };
        }
        #endregion

        #region IIndexSelector Implementation

        /// <summary>
        /// The order matters here. Index attributes and selectors must exist before the build,
        /// because repeated results are created from _indexAttributes. The availability attributes
        /// are collected afterward.
        /// </summary>
        public void InitializeView(IArrayAttribute<int> selectedIndicesArrayAttribute)
        {
            _selectedIndicesArrayAttribute = selectedIndicesArrayAttribute;
            UpdateIndexAttributes();
            CreateAndPopulateTableResultView();
            _attributesDeterminingResultsAvailabilityList = _resultsTablesGrouping.CollectAttributesDeterminingResultsAvailabilty();
        }
        #endregion

        #region IFinalizeViewModelObserver Implementation
        
        /// <summary>
        /// This unregisters every action list of the current table from the instrument view model
        /// and leaves an empty list behind.
        /// </summary>
        public void FinalizeViewModel()
        {
            ClearTableResultsViewPanelActionLists();
        }

        #endregion

        #region IInstrumentAttributeObserver Implementation

        /// <summary>
        /// Only changes that touch an availability-determining attribute can lead to a rebuild
        /// here.
        /// </summary>
        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            CheckForRecreateResultViewModels(attributes);
        }

        #endregion
        #region IAttributeCollectionObserver
        /// <summary>
        /// This runs the same sequence as InitializeView but reuses the stored selected-indices
        /// attribute. The recreated index attributes take over the old values through coercion.
        /// </summary>
        public void OnAttributeCollectionResize()
        {
            UpdateIndexAttributes();
            CreateAndPopulateTableResultView();
            _attributesDeterminingResultsAvailabilityList = _resultsTablesGrouping.CollectAttributesDeterminingResultsAvailabilty();
        }
        #endregion

        /// <summary>
        /// The table is rebuilt for the new index first, and then the new selection is written to
        /// the instrument if it differs from the stored one.
        /// </summary>
        public void OnIndexSelectorChange()
        {
            CreateAndPopulateTableResultView();
            UpdateSelectedIndices();
        }


        #region Private Methods
        /// <summary>
        /// Create the TableResultView and add its content by filtering the attributes in the ViewModelAttributeCollection. 
        /// </summary>
        private void CreateAndPopulateTableResultView()
        {
            // Unregistering first means no action list from the discarded view stays registered
            // with the instrument view model.
            ClearTableResultsViewPanelActionLists();
            Panel tableResultsViewPanel;
            if (_resultsTablesGrouping.UsePerformantDataGridForArrayResults)
            {
                tableResultsViewPanel = AttributeViewModelToResultsViewContentConverter.CreatePerformantArrayResultsViewPanelContainer();
            }
            else
            {
                tableResultsViewPanel = AttributeViewModelToResultsViewContentConverter.CreateStandardResultsViewPanelContainer();
            }
            // Filtering is on by default only when the options view model has at least one child.
            var defaultTableFilter = _resultOptionItemViewModel.Children.Any();

            var scalarViewModelAttributes = _resultsTablesGrouping.CreateScalarResultsViewModelAttributes(_instrumentViewModel.Instrument);
            if (scalarViewModelAttributes.Any())
            {
                // Scalar groups are flattened into a single sequence of attributes before their
                // action lists are collected.
                AddTableResultsViewPanelActionLists(scalarViewModelAttributes.SelectMany(x => x.Value).ToList());
                AttributeViewModelToResultsViewContentConverter.PopulateScalarResultsTableContent(scalarViewModelAttributes, tableResultsViewPanel,_resultOptionItemViewModel, defaultTableFilter); 
            }

            var repeatedViewModelAttributes = _resultsTablesGrouping.CreateRepeatedResultsViewModelAttributes(_instrumentViewModel.Instrument, _indexAttributes);

            if (repeatedViewModelAttributes.Any())
            {
                AddTableResultsViewPanelActionLists(repeatedViewModelAttributes);
                AttributeViewModelToResultsViewContentConverter.PopulateRepeatedResultsTableContent(repeatedViewModelAttributes, tableResultsViewPanel,_resultOptionItemViewModel, defaultTableFilter); 
            }

            var arrayViewModelAttributes = _resultsTablesGrouping.CreateArrayResultsViewModelAttributes(_instrumentViewModel.Instrument);

            if (arrayViewModelAttributes.Any())
            {
                AddTableResultsViewPanelActionLists(arrayViewModelAttributes.SelectMany(x => x.Value));
                // Array population creates action lists of its own. They are appended to the
                // table's set so they are registered and later cleared together with the rest.
                List <IViewModelAttributeActionList> arrayResultActionLists = new();
                AttributeViewModelToResultsViewContentConverter.PopulateArrayResultsTableContent(arrayViewModelAttributes, tableResultsViewPanel,_resultOptionItemViewModel, arrayResultActionLists,_resultsTablesGrouping.UsePerformantDataGridForArrayResults, defaultTableFilter); 
                _tableResultsViewPanelActionLists.AddRange(arrayResultActionLists);
            }

            FrameworkElement tableResultView = tableResultsViewPanel;
            // The standard container is wrapped in a scroll viewer, while the performant grid
            // panel is published as it is.
            if (!_resultsTablesGrouping.UsePerformantDataGridForArrayResults)
            {
                
                tableResultView = AttributeViewModelToResultsViewContentConverter.AddScrollViewer(tableResultsViewPanel);
            }

            TableResultView = tableResultView;
            // The view is published before the action lists are registered with the instrument
            // view model.
            _tableResultsViewPanelActionLists.ForEach(actionList => _instrumentViewModel.AddAttributeActionList(actionList));
        }

        private void AddTableResultsViewPanelActionLists(IEnumerable<IViewModelAttribute> viewModelAttributes)
        {
            foreach (var viewModelAttribute in viewModelAttributes)
            {
                // Group attributes are only recursed into, so action lists come from leaf
                // attributes alone and never from the group itself.
                if (viewModelAttribute is IGroupViewModelAttribute groupViewModelAttribute)
                {
                    AddTableResultsViewPanelActionLists(groupViewModelAttribute.Children);
                    continue;
                }
                _tableResultsViewPanelActionLists.AddRange(viewModelAttribute.CreateViewModelAttributeActionLists());
            }

        }
        private void ClearTableResultsViewPanelActionLists()
        {
            // The list is null only before the first clear, so this method is safe to call
            // repeatedly.
            if (_tableResultsViewPanelActionLists != null)
            {
                foreach (var actionList in _tableResultsViewPanelActionLists)
                {
                    _instrumentViewModel.RemoveAttributeActionList(actionList);
                }
            }
            _tableResultsViewPanelActionLists = new List<IViewModelAttributeActionList>();
        }

        private void UpdateIndexAttributes()
        {
            var indexAttributes = _resultsTablesGrouping.CreateIndexAttributes();
            // For example, old values [2, 0] and new attributes at [0, 0] become [2, 0]: the first
            // new attribute is coerced toward 2, and the second keeps its own value.
            ValidateAndCoerceIndexAttributes(indexAttributes, _indexAttributes);
            _indexAttributes = indexAttributes;
            var indexSelectorViewModels = new List<IIndexSelectorViewModel>();
            foreach (var indexAttribute in _indexAttributes)
            {
                indexSelectorViewModels.Add(new IndexSelectorViewModel(indexAttribute, this));
            }
            IndexSelectors = indexSelectorViewModels;
            UpdateSelectedIndices();
        }

        private void UpdateSelectedIndices()
        {
            // For example, index attributes at 1 and 3 give [1, 3]. If the stored value is [1, 0],
            // an immediate update action assigns a fresh copy of [1, 3] through the instrument.
            var selectedIndices = _indexAttributes.Select(indexAttribute => indexAttribute.CurrentValue).ToArray();
            if (!selectedIndices.SequenceEqual(_selectedIndicesArrayAttribute.CurrentValue))
            {
                var action = new UpdateAction(() => _selectedIndicesArrayAttribute.CurrentValue = selectedIndices.ToArray(), UpdateBehavior.UpdateImmediately);
                _instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }
        /// <summary>
        /// New and old attributes are paired by position. A new attribute with no old counterpart
        /// is left at its own value, and so is every attribute after the first differing pair.
        /// </summary>
        private void ValidateAndCoerceIndexAttributes(IEnumerable<IEnumAttribute<int>> newEnumAttributes, IEnumerable<IEnumAttribute<int>> oldEnumAttributes)
        {
            var currentEnumAttributeIndex = 0;
            foreach (var newEnumAttribute in newEnumAttributes)
            {
                if (currentEnumAttributeIndex < oldEnumAttributes.Count())
                {
                    var currentEnumAttribute = oldEnumAttributes.ElementAt(currentEnumAttributeIndex);
                    // current attribute value has changed. So, update the current attribute value in reference to the old attribute
                    // and break out of the loop, since the sources are refreshed based on the updated values
                    if (newEnumAttribute.CurrentValue != currentEnumAttribute.CurrentValue)
                    {
                        newEnumAttribute.CoerceAndUpdateValue(oldEnumAttributes.ElementAt(currentEnumAttributeIndex).CurrentValue);
                        break;
                    }
                    currentEnumAttributeIndex++;
                }
            }
        }
        private void CheckForRecreateResultViewModels(IReadOnlyCollection<IAttribute> changedAttributes)
        {
            var hasAttributeThatIsVisibleChanged = false;
            // Intersect matches attributes by default equality. If the intersection is empty, no
            // rebuild happens.
            var changedAttributesMatchResultsAvailabilityList = _attributesDeterminingResultsAvailabilityList.Intersect(changedAttributes);
            if (changedAttributesMatchResultsAvailabilityList.Any())
            {
                UpdateResultsAvailability(out hasAttributeThatIsVisibleChanged);
            }

            if (hasAttributeThatIsVisibleChanged)
            {
                CreateAndPopulateTableResultView();
            }
        }

        private void UpdateResultsAvailability(out bool resultsAvailabilityChanged)
        {
            // Example: a previous list [true, false] with a new list [true, true] differs at
            // element 1, so the list is replaced and the result is true. A length change replaces
            // the list without comparing elements, and two empty lists give false.
            var newResultsAvailabilityList = _attributesDeterminingResultsAvailabilityList.Select(attribute => attribute.IsViewable()).ToList();

            //if the lists are not the same, update the results availability
            if (_resultsAvailabilityList.Count != newResultsAvailabilityList.Count )
            {
                _resultsAvailabilityList = newResultsAvailabilityList;
                resultsAvailabilityChanged = true;
            }
            else
            {
                //if all the elements are the same then do nothing
                //otherwise update the availability list
                for (int i = 0; i < newResultsAvailabilityList.Count; i++)
                {
                    if (newResultsAvailabilityList[i] != _resultsAvailabilityList[i])
                    {
                        _resultsAvailabilityList = newResultsAvailabilityList;
                        resultsAvailabilityChanged = true;
                        return;
                    }
                }
                resultsAvailabilityChanged = false;
            }
        }
        #endregion
    }
}
