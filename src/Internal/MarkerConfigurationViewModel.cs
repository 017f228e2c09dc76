/*
 * Drives the marker settings panel for one trace. It tracks the selected marker index and rebinds
 * to that marker's type and trace attributes whenever the index changes. From them it derives
 * enable flags for the marker type, peak search and fixed-reference-delta controls. User actions
 * become UpdateAction lambdas sent to the instrument, and attribute changes come back through
 * OnChangeAttributes into an action list that calls the index, type and trace handlers. When
 * shown, it selects the trace's default marker unless the current one is already active here, and
 * switches that marker to Regular if it was off once its trace matches. A settings popup is
 * rebuilt on each change, with its action lists disposed before each rebuild and on finalize.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MarkerConfigurationViewModel : BaseViewModel, IInstrumentAttributeObserver, IFinalizeViewModelObserver
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IEnumAttribute<int> _markerIndexAttribute;
        /// <summary>
        /// Not readonly, because InitializeView and OnMarkerIndexChange rebind it to the current
        /// index's type attribute.
        /// </summary>
        private IEnumAttribute<long> _markerTypeAttribute;
        private IEnumAttribute<long> _markerTraceAttribute;

        private readonly IMarkerCollection _markerCollection;
        /// <summary>
        /// The trace value this panel owns. A marker counts as active here only when its trace
        /// attribute equals this value and its type is not Off.
        /// </summary>
        private readonly long _associatedMarkerTrace;
        private readonly IModelAttributeActionList _attributeActionList;
        private IEnumViewModelAttribute _markerIndexViewModel;
        private Dictionary<long, string> _markerTypeDictionary;
        /// <summary>
        /// Cached marker type. OnMarkerTypeChange refreshes it from the attribute, and
        /// IsActiveMarkerAssociatedToThisTrace reads this cache rather than the attribute.
        /// </summary>
        private long _markerTypeValue;
        private bool _markerTypeEnabled;
        private bool _peakSearchControlsEnabled;
        private bool _fixedReferenceDeltaEnabled;
        private FrameworkElement _moreSettingsView;
        private System.IDisposable _moreSettingsViewPanelActionLists;
        private System.IDisposable _markerIndexViewPanelActionLists;
        /// <summary>
        /// Set by SetDefaultActiveMarker when the default marker is off. OnMarkerTraceChange uses
        /// it to switch that marker on, and SetMarkerType clears it.
        /// </summary>
        private bool _pendingDefaultActiveMarkerTypeSet;
        /// <summary>
        /// Fixed by supportsPeakSearchOperations; it also decides whether peak search settings
        /// appear in the popup.
        /// </summary>
        private Visibility _peakSearchControlsVisibility;

        public MarkerConfigurationViewModel(
            IInstrumentViewModel instrumentViewModel,
            IEnumAttribute<int> markerIndexAttribute,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            bool supportsPeakSearchOperations)
        {
            _instrumentViewModel = instrumentViewModel;
            _markerIndexAttribute = markerIndexAttribute;
            _markerCollection = markerCollection;
            _associatedMarkerTrace = associatedMarkerTrace;
            _pendingDefaultActiveMarkerTypeSet = false;

            _peakSearchControlsVisibility = supportsPeakSearchOperations ? Visibility.Visible : Visibility.Collapsed;

            _attributeActionList = AttributeActionListFactory.CreateModelAttributeActionList();
            // Each command only wraps a hardware update of the current marker's peak search
            // attribute; see PeakSearch.
            PeakSearchCommand = new RelayCommand(o => { PeakSearch(MarkerPeakSearch.HighestPeak); });
            NextPeakCommand = new RelayCommand(o => { PeakSearch(MarkerPeakSearch.NextHighest); });
            NextPeakLeftCommand = new RelayCommand(o => { PeakSearch(MarkerPeakSearch.NextLeft); });
            NextPeakRightCommand = new RelayCommand(o => { PeakSearch(MarkerPeakSearch.NextRight); });
            FixedReferenceDeltaCommand = new RelayCommand(o => { CreateFixedReferenceDeltaMarker(); });

            MarkerIndexViewModel = _markerIndexAttribute.CreateEnumViewModelAttribute(_instrumentViewModel.Instrument);
            // Kept so FinalizeViewModel can dispose it.
            _markerIndexViewPanelActionLists = _instrumentViewModel.CreateDisposableViewModelActionList(MarkerIndexViewModel);

            // Must run before the dictionary is built, because it assigns _markerTypeAttribute,
            // which is null until then.
            InitializeView();

            // Built once, from the type attribute of the index current at construction; it is not
            // rebuilt when the index changes.
            MarkerTypeDictionary = _markerTypeAttribute.SupportedEnumValueInformationPairs.ToDictionary(key => key.Key, value => value.Value.ToString());
        }

        public ICommand PeakSearchCommand { get; private set; }

        public ICommand NextPeakCommand { get; private set; }

        public ICommand NextPeakLeftCommand { get; private set; }

        public ICommand NextPeakRightCommand { get; private set; }

        public ICommand FixedReferenceDeltaCommand { get; private set; }

        public IEnumViewModelAttribute MarkerIndexViewModel
        {
            get
            {
                return _markerIndexViewModel;
            }

            set
            {
                _markerIndexViewModel = value;
                NotifyPropertyChanged(nameof(MarkerIndexViewModel));
            }
        }

        public Dictionary<long, string> MarkerTypeDictionary
        {
            get
            {
                return _markerTypeDictionary;
            }

            set
            {
                _markerTypeDictionary = value;
                NotifyPropertyChanged(nameof(MarkerTypeDictionary));
            }
        }

        public long MarkerTypeSelectedValue
        {
            get
            {
                return _markerTypeValue;
            }

            set
            {
                // Sends the trace update first so the marker belongs to this trace, then the type.
                // No change notification is raised here; OnMarkerTypeChange raises it.
                _markerTypeValue = value;
                SetMarkerTrace();
                SetMarkerType();
            }
        }

        public bool PeakSearchControlsEnabled
        {
            get
            {
                return _peakSearchControlsEnabled;
            }

            set
            {
                _peakSearchControlsEnabled = value;
                NotifyPropertyChanged(nameof(PeakSearchControlsEnabled));
            }
        }

        public bool MarkerTypeEnabled
        {
            get
            {
                return _markerTypeEnabled;
            }

            set
            {
                _markerTypeEnabled = value;
                NotifyPropertyChanged(nameof(MarkerTypeEnabled));
            }
        }

        public Visibility PeakSearchControlsVisibility
        {
            get
            {
                return _peakSearchControlsVisibility;
            }

            set
            {
                _peakSearchControlsVisibility = value;
                NotifyPropertyChanged(nameof(PeakSearchControlsVisibility));
            }
        }

        public FrameworkElement MoreSettingsView
        {
            get
            {
                return _moreSettingsView;
            }

            private set
            {
                _moreSettingsView = value;
                NotifyPropertyChanged(nameof(MoreSettingsView));
            }
        }

        public bool FixedReferenceDeltaEnabled
        {
            get
            {
                return _fixedReferenceDeltaEnabled;
            }

            set
            {
                _fixedReferenceDeltaEnabled = value;
                NotifyPropertyChanged(nameof(FixedReferenceDeltaEnabled));
            }
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // All observers are notified first. Only when the index attribute changed is the list
            // rebuilt, so it picks up the type and trace attributes that OnMarkerIndexChange has
            // just bound.
            _attributeActionList.NotifyChangedAttributeObservers(attributes);
            if (attributes.Contains(_markerIndexAttribute))
            {
                UpdateAttributeActionList();
            }
        }

        public void FinalizeViewModel()
        {
            // The null checks make a second call harmless.
            ClearMoreSettingsViewPanelActionLists();

            if (_markerIndexViewPanelActionLists != null)
            {
                _markerIndexViewPanelActionLists.Dispose();
                _markerIndexViewPanelActionLists = null;
            }
        }

        public void InitializeView()
        {
            // Binds to the marker at the current index first, because OnMarkerTypeChange and the
            // action list read these fields.
            _markerTypeAttribute = _markerCollection.GetTypeAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
            _markerTraceAttribute = _markerCollection.GetTraceAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);

            OnMarkerTypeChange();
            UpdateAttributeActionList();
        }

        public void OnVisible()
        {
            SetDefaultActiveMarker();
        }

        private void UpdateMoreSettingsView()
        {
            // Each call replaces the popup view, and building its view model disposes the previous
            // action lists.
            MoreSettingsView = new CustomPopupView(CreateMoreSettingsCustomPopupViewModel());
        }

        private void SetDefaultActiveMarker()
        {
            // Nothing to do when the selected marker is already on and assigned to this trace.
            if (IsActiveMarkerAssociatedToThisTrace())
            {
                return;
            }

            int defaultMarkerIndex = _markerCollection.GetDefaultMarkerIndexForMarkerTrace(_associatedMarkerTrace);
            var defaultMarkerTypeAttribute = _markerCollection.GetTypeAttributeForCurrentIndex(defaultMarkerIndex);
            // Records whether the default marker is off, so OnMarkerTraceChange can turn it on
            // once its trace matches.
            _pendingDefaultActiveMarkerTypeSet = defaultMarkerTypeAttribute.CurrentValue == (int)MarkerType.Off;

            // If the default index is already selected, no index change will be reported, so the
            // index handler runs directly. Otherwise the index change is handled when it comes
            // back through OnChangeAttributes.
            if (defaultMarkerIndex == _markerIndexAttribute.CurrentValue)
            {
                OnMarkerIndexChange();
                UpdateAttributeActionList();
            }
            else
            {
                var action = new UpdateAction(() =>
                {
                    _markerIndexAttribute.CurrentValue = defaultMarkerIndex;
                });

                _instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        private void UpdateAttributeActionList()
        {
            // Clearing first stops the list from watching the type and trace attributes of a
            // previously selected marker.
            _attributeActionList.Clear();
            _attributeActionList.Add(_markerIndexAttribute, OnMarkerIndexChange);
            _attributeActionList.Add(_markerTypeAttribute, OnMarkerTypeChange);
            _attributeActionList.Add(_markerTraceAttribute, OnMarkerTraceChange);
        }

        private void OnMarkerIndexChange()
        {
            // Rebinds before CheckAndUpdateActiveMarkerTrace, which reads both attributes.
            _markerTypeAttribute = _markerCollection.GetTypeAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
            _markerTraceAttribute = _markerCollection.GetTraceAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);

            CheckAndUpdateActiveMarkerTrace();
            UpdateMoreSettingsView();
        }

        private void OnMarkerTypeChange()
        {
            _markerTypeValue = _markerTypeAttribute.CurrentValue;
            bool isActiveMarkerAssociatedToThisTrace = IsActiveMarkerAssociatedToThisTrace();

            // Peak search needs a marker that is on, assigned to this trace, and has a writable
            // type attribute.
            PeakSearchControlsEnabled = isActiveMarkerAssociatedToThisTrace && _markerTypeAttribute.Access == AttributeAccess.ReadWrite;
            // The type selector is open when the marker is off, so it is free to claim, or already
            // active here. Example: type Regular on another trace makes both tests false, so the
            // selector is disabled.
            MarkerTypeEnabled = ((_markerTypeValue == (int)MarkerType.Off) || isActiveMarkerAssociatedToThisTrace) && _markerTypeAttribute.Access == AttributeAccess.ReadWrite;
            FixedReferenceDeltaEnabled = _markerTypeAttribute.Access == AttributeAccess.ReadWrite;

            // Raised manually, because the cached value was set directly rather than through the
            // property setter.
            NotifyPropertyChanged(nameof(MarkerTypeSelectedValue));
            UpdateMoreSettingsView();
        }

        private void OnMarkerTraceChange()
        {
            // Switches the default marker on only while the flag is pending, the type is writable
            // and still Off, and the marker now sits on this trace; otherwise it just refreshes
            // the flags.
            if (_pendingDefaultActiveMarkerTypeSet
                && _markerTypeAttribute.Access == AttributeAccess.ReadWrite
                && _markerTypeAttribute.CurrentValue == (int)MarkerType.Off
                && _markerTraceAttribute.CurrentValue == _associatedMarkerTrace)
            {
                _markerTypeValue = (int)MarkerType.Regular;
                // SetMarkerType clears the pending flag, so this branch runs at most once for each
                // pending flag that is set.
                SetMarkerType();
            }
            else
            {
                OnMarkerTypeChange();
            }
        }

        private void PeakSearch(MarkerPeakSearch peakSearchCommand)
        {
            // The marker index is read when the action executes, not when the command fires.
            var action = new UpdateAction(() =>
                _markerCollection.GetPeakSearchAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue).CurrentValue =
                    peakSearchCommand);

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
        }

        private void CreateFixedReferenceDeltaMarker()
        {
            var action = new UpdateAction(() =>
            {
                // Both writes happen inside one update action: the type first, then the
                // fixed-reference-delta flag.
                _markerCollection.GetTypeAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue).CurrentValue = (int)MarkerType.FixedReferenceDelta;
                _markerCollection.GetFixedReferenceDeltaAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue).CurrentValue = true;
            });

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
        }

        private void SetMarkerType()
        {
            _instrumentViewModel.Instrument.UpdateHardwareWithAction(CreateSetMarkerTypeUpdateAction(_markerTypeValue));
            // Cleared after sending, so a pending default activation cannot later override a type
            // that has already been set.
            _pendingDefaultActiveMarkerTypeSet = false;
        }

        private UpdateAction CreateSetMarkerTypeUpdateAction(long markerTypeValue)
        {
            // The type value is captured when the action is created, while the index is read when
            // it executes.
            return new UpdateAction(() =>
                _markerCollection.GetTypeAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue).CurrentValue =
                    markerTypeValue);
        }

        private void SetMarkerTrace()
        {
            var action = new UpdateAction(() =>
                _markerCollection.GetTraceAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue).CurrentValue =
                    _associatedMarkerTrace);

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
        }

        private IEnumerable<IViewModelAttribute> CreatePeakSearchAttributesPopupViewModelAttributes()
        {
            var result = new List<IViewModelAttribute>();
            // Without peak search support this list stays empty, so the peak search group in the
            // popup has no children.
            if (_peakSearchControlsVisibility == Visibility.Visible)
            {
                result.Add(_markerCollection.PeakThresholdEnabledAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument));
                result.Add(_markerCollection.PeakThresholdAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument));
                result.Add(_markerCollection.PeakExcursionEnabledAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument));
                result.Add(_markerCollection.PeakExcursionAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument));
            }

            return result;
        }

        private IEnumerable<IViewModelAttribute> CreateMarkerAttributesPopupViewModelAttributes()
        {
            var result = new List<IViewModelAttribute>();
            var referenceMarkerAttribute = _markerCollection.GetReferenceMarkerAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
            // The reference marker setting appears only when it is viewable for the current index.
            if (referenceMarkerAttribute.IsViewable())
            {
                result.Add(referenceMarkerAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument));
            }

            return result;
        }

        private CustomPopupViewModel CreateMoreSettingsCustomPopupViewModel()
        {
            // Disposes the previous popup's action lists before new view-model attributes are
            // created for it.
            ClearMoreSettingsViewPanelActionLists();

            IEnumerable<IViewModelAttribute> peakSearchAttributesViewModelAttributes = CreatePeakSearchAttributesPopupViewModelAttributes();
            IEnumerable<IViewModelAttribute> markersViewModelAttributes = CreateMarkerAttributesPopupViewModelAttributes();

            var customPopupViewModelAttributes = new List<IViewModelAttribute>();
            customPopupViewModelAttributes.AddRange(peakSearchAttributesViewModelAttributes);
            customPopupViewModelAttributes.AddRange(markersViewModelAttributes);
            // A single disposable action list covers the attributes of both groups.
            AddMoreSettingsViewPanelActionLists(customPopupViewModelAttributes);

            var children = new List<IGroupViewModelAttribute>();
            var peakSearchGroup = CreateDefaultGroupViewModelAttribute();
            peakSearchGroup.Children = peakSearchAttributesViewModelAttributes;
            children.Add(peakSearchGroup);

            var markersGroup = CreateDefaultGroupViewModelAttribute();
            markersGroup.Children = markersViewModelAttributes;
            children.Add(markersGroup);

            // The style and width are looked up by key, and the casts assume those resource
            // entries exist with those types.
            return new CustomPopupViewModel(children,
                (Style)RFSigAnResources.GetReference()["SettingsToggleButtonStyle"],
                (double)RFSigAnResources.GetReference()["MarkerMoreSettingsPopupControlWidth"]);
        }

        private IGroupViewModelAttribute CreateDefaultGroupViewModelAttribute()
        {
            return ViewModelAttributeFactory.CreateGroupViewModelAttribute(string.Empty,
                                                                    false,
                                                                    false,
                                                                    null,
                                                                    new HelpSource());
        }

        private bool IsActiveMarkerAssociatedToThisTrace()
        {
            long currentMarkerTraceValue = _markerTraceAttribute.CurrentValue;
            // Relies on the cached type value, so callers must refresh it first, as
            // OnMarkerTypeChange does.
            bool activeMarkerTypeValue = _markerTypeValue != (long)MarkerType.Off;
            bool isActiveMarkerAssociatedToThisTrace = currentMarkerTraceValue == _associatedMarkerTrace;

            return activeMarkerTypeValue && isActiveMarkerAssociatedToThisTrace;
        }

        private void AddMoreSettingsViewPanelActionLists(IEnumerable<IViewModelAttribute> viewModelAttributes)
        {
            _moreSettingsViewPanelActionLists = _instrumentViewModel.CreateDisposableViewModelActionList(viewModelAttributes);
        }

        private void ClearMoreSettingsViewPanelActionLists()
        {
            if (_moreSettingsViewPanelActionLists != null)
            {
                _moreSettingsViewPanelActionLists.Dispose();
                _moreSettingsViewPanelActionLists = null;
            }
        }

        private void CheckAndUpdateActiveMarkerTrace()
        {
            // Handles three cases. A marker already on this trace is treated as a trace change,
            // which may finish a pending default activation. A marker that is off on another trace
            // is claimed by setting its trace, and the reported change continues the flow. A
            // marker that is on for another trace is left alone, and OnMarkerTraceChange only
            // refreshes the flags through OnMarkerTypeChange.
            if (_markerTraceAttribute.CurrentValue == _associatedMarkerTrace)
            {
                OnMarkerTraceChange();
            }
            else if (_markerTypeAttribute.CurrentValue == (long)MarkerType.Off)
            {
                SetMarkerTrace();
            }
            else
            {
                OnMarkerTraceChange();
            }
        }
    }
}
