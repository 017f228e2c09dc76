/*
 * Shows the X and Y location readouts of the currently selected marker, and collapses the panel
 * when that marker is unavailable, is turned off, or sits on a different trace. The constructor
 * builds the view-model attribute for the marker index selector. It then calls InitializeView,
 * which resolves the type and trace attributes for the selected index and registers change
 * handlers for them. OnChangeAttributes passes each batch of changed attributes to that action
 * list, and rebuilds the list whenever the index attribute is in the batch. The readout view
 * models and their disposable action list are recreated each time the panel is found visible, and
 * released by FinalizeViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class MarkerResultViewModel : BaseViewModel, IInstrumentAttributeObserver, IFinalizeViewModelObserver
{
    private readonly IInstrumentViewModel _instrumentViewModel;
    private readonly IEnumAttribute<int> _markerIndexAttribute;
    private readonly IMarkerCollection _markerCollection;
    private readonly IModelAttributeActionList _attributeActionList;
    private Visibility _markerResultContainerVisible;

    /// <summary>
    /// Disposable action list that ties the index selector and both readouts to the instrument. It
    /// is null when no readouts have been built or after they were cleared.
    /// </summary>
    private IDisposable? _markerResultsViewActionLists;
    private IEnumAttribute<long> _markerTypeAttribute;
    private IEnumAttribute<long> _markerTraceAttribute;

    /// <summary>
    /// Trace number this panel belongs to. A marker placed on any other trace keeps the panel
    /// collapsed.
    /// </summary>
    private readonly long _associatedMarkerTrace;
    private IViewModelAttribute _markerIndexViewModel;
    private IViewModelAttribute _markerXLocationViewModel;
    private IViewModelAttribute _markerYLocationViewModel;

    public MarkerResultViewModel(
        IInstrumentViewModel instrumentViewModel,
        IEnumAttribute<int> markerIndexAttribute,
        IMarkerCollection markerCollection,
        long associatedMarkerTrace)
    {
        _instrumentViewModel = instrumentViewModel;
        _markerIndexAttribute = markerIndexAttribute;
        _markerCollection = markerCollection;
        _associatedMarkerTrace = associatedMarkerTrace;
        // Maps each watched attribute to the handler run when it changes. It is rebuilt by
        // UpdateAttributeActionList.
        _attributeActionList = AttributeActionListFactory.CreateModelAttributeActionList();

        MarkerIndexViewModel = _markerIndexAttribute.CreateViewModelAttribute(instrumentViewModel.Instrument, null);

        // Must run after MarkerIndexViewModel is assigned, because CreateMarkerResultsVisual puts
        // that view model into the action list. Until it runs, the type and trace attribute fields
        // are still null.
        InitializeView();
    }

    #region Data bound properties

    public IViewModelAttribute MarkerIndexViewModel
    {
        get => _markerIndexViewModel;
        set
        {
            _markerIndexViewModel = value;
            NotifyPropertyChanged(nameof(MarkerIndexViewModel));
        }
    }

    public IViewModelAttribute MarkerXLocationViewModel
    {
        get => _markerXLocationViewModel;
        set
        {
            _markerXLocationViewModel = value;
            NotifyPropertyChanged(nameof(MarkerXLocationViewModel));
        }
    }

    public IViewModelAttribute MarkerYLocationViewModel
    {
        get => _markerYLocationViewModel;
        set
        {
            _markerYLocationViewModel = value;
            NotifyPropertyChanged(nameof(MarkerYLocationViewModel));
        }
    }

    public Visibility MarkerResultContainerVisible
    {
        get => _markerResultContainerVisible;
        set
        {
            _markerResultContainerVisible = value;
            NotifyPropertyChanged(nameof(MarkerResultContainerVisible));
        }
    }
    #endregion

    #region Public members
    public void InitializeView()
    {
        // The index handler runs first so that the type and trace attributes are resolved before
        // UpdateAttributeActionList registers handlers on them.
        OnMarkerIndexChange();
        UpdateAttributeActionList();
    }
    #endregion

    #region IInstrumentAttributeObserver implementing members

    public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
    {
        // Notifying first lets OnMarkerIndexChange swap in the type and trace attributes of the
        // new index. The rebuild below then attaches handlers to those new attributes instead of
        // the old index's ones.
        _attributeActionList.NotifyChangedAttributeObservers(attributes);
        if (attributes.Contains(_markerIndexAttribute))
        {
            UpdateAttributeActionList();
        }
    }
    #endregion

    #region IFinalizeViewModelObserver implementing members

    public void FinalizeViewModel()
    {
        ClearMarkerResultViewPanelActionLists();
    }
    #endregion

    #region Private members

    private void UpdateAttributeActionList()
    {
        // Clearing drops the handlers attached to the previous index's type and trace attributes.
        // Trace and availability changes share OnMarkerTypeChange because they only affect
        // visibility.
        _attributeActionList.Clear();
        _attributeActionList.Add(_markerIndexAttribute, OnMarkerIndexChange);
        _attributeActionList.Add(_markerTypeAttribute, OnMarkerTypeChange);
        _attributeActionList.Add(_markerTraceAttribute, OnMarkerTypeChange);
        _attributeActionList.Add(_markerCollection.MarkersAvailableAttribute, OnMarkerTypeChange);
    }

    private void OnMarkerIndexChange()
    {
        _markerTypeAttribute = _markerCollection.GetTypeAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
        _markerTraceAttribute = _markerCollection.GetTraceAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
        OnMarkerTypeChange();
        NotifyPropertyChanged(nameof(MarkerIndexViewModel));
    }

    private void OnMarkerTypeChange()
    {
        var currentMarkerType = _markerTypeAttribute.CurrentValue;
        var currentMarkerTrace = _markerTraceAttribute.CurrentValue;
        var markersAvailability = _markerCollection.MarkersAvailableAttribute.CurrentValue;
        // Availability is a collection indexed by marker number. For example, with index 2
        // available, type not Off, and trace equal to _associatedMarkerTrace, the panel is
        // Visible; if any one of the three fails, it is Collapsed.
        bool markersAvailable = markersAvailability[_markerIndexAttribute.CurrentValue]
                                && currentMarkerType != (long)MarkerType.Off
                                && currentMarkerTrace == _associatedMarkerTrace;
        MarkerResultContainerVisible = markersAvailable ? Visibility.Visible : Visibility.Collapsed;
        // When the panel is collapsed, CreateMarkerResultsVisual does nothing, so the existing
        // readouts and action list stay as they are.
        CreateMarkerResultsVisual();
    }

    private void CreateMarkerResultsVisual()
    {
        if (MarkerResultContainerVisible == Visibility.Visible)
        {
            var xLocationAttribute = _markerCollection.GetXLocationAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);
            var yLocationAttribute = _markerCollection.GetYLocationAttributeForCurrentIndex(_markerIndexAttribute.CurrentValue);

            // Disposing the old action list before the readout view models are replaced keeps only
            // one list active for this panel.
            ClearMarkerResultViewPanelActionLists();

            MarkerXLocationViewModel = xLocationAttribute.CreateReadOnlyDoubleViewModelAttribute(_instrumentViewModel.Instrument, null, string.Empty);
            MarkerYLocationViewModel = yLocationAttribute.CreateReadOnlyDoubleViewModelAttribute(_instrumentViewModel.Instrument, null, string.Empty);

            _markerResultsViewActionLists = _instrumentViewModel.CreateDisposableViewModelActionList(
                MarkerIndexViewModel,
                MarkerXLocationViewModel,
                MarkerYLocationViewModel
                );
        }
    }

    private void ClearMarkerResultViewPanelActionLists()
    {
        if (_markerResultsViewActionLists != null)
        {
            _markerResultsViewActionLists.Dispose();
            // Resetting to null makes later calls, such as a FinalizeViewModel after a clear, do
            // nothing.
            _markerResultsViewActionLists = null;
        }
    }

    #endregion
}
