/*
 * Shows the markers of a marker collection as table rows and controls whether the table is
 * visible. Rows are rebuilt from the collection when its markers-available attribute changes; that
 * change arrives through OnChangeAttributes and the attribute action list. The table view is
 * created lazily over the same row collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Defines properties and methods for the marker table control which displays the marker settings of all available markers.
    /// The TableRowViewModel is created once by the marker attribute group, so markers do not have additional view model information, only the raw attributes.
    /// </summary>
    internal sealed class MarkerTableContainerViewModel : BaseViewModel, IInstrumentAttributeObserver, IFinalizeViewModelObserver
    {
        private readonly IMarkerCollection _markerCollection;
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IModelAttributeActionList _attributeActionList;
        private UserControl _markerTableView;
        /// <summary>
        /// Shared with the table data source once the view exists, so clearing and refilling it
        /// updates the shown table in place.
        /// </summary>
        private readonly ObservableCollection<ITableRowViewModel> _markerTableRows;
        private Visibility _markerTableVisible;
        private TableDataSource _markerTableDataSource;

        /// <summary>
        /// Fills the rows once before registering for availability changes, so the table reflects
        /// the current markers right away.
        /// </summary>
        public MarkerTableContainerViewModel(IMarkerCollection markerCollection, IInstrumentViewModel instrumentViewModel)
        {
            _markerCollection = markerCollection;
            _instrumentViewModel = instrumentViewModel;
            _attributeActionList = AttributeActionListFactory.CreateModelAttributeActionList();
            _markerTableRows = new ObservableCollection<ITableRowViewModel>();
            OnAvailableMarkersChange();
            UpdateAttributeActionList();
        }

        public UserControl MarkerTableView
        {
            get
            {
                // The data source and view are built on first access only and reused afterwards.
                if (_markerTableView == null)
                {
                    _markerTableDataSource = new TableDataSource();
                    _markerTableDataSource.Init(_instrumentViewModel, _markerTableRows);
                    TableViewModel tableViewModel = new TableViewModel(_markerTableDataSource);

                    _markerTableView = new TableView(tableViewModel);
                }

                return _markerTableView;
            }
        }

        public Visibility MarkerTableVisible
        {
            get
            {
                return _markerTableVisible;
            }

            set
            {
                _markerTableVisible = value;
                NotifyPropertyChanged(nameof(MarkerTableVisible));
            }
        }

        /// <summary>
        /// Forwards changed attributes to the action list, where the availability attribute is
        /// registered with OnAvailableMarkersChange.
        /// </summary>
        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            _attributeActionList.NotifyChangedAttributeObservers(attributes);
        }

        public void FinalizeViewModel()
        {
            // The data source exists only after the view has been requested, hence the null check.
            _markerTableDataSource?.FinalizeViewModel();
        }

        private void UpdateAttributeActionList()
        {
            _attributeActionList.Clear();
            _attributeActionList.Add(_markerCollection.MarkersAvailableAttribute, OnAvailableMarkersChange);
        }

        /// <summary>
        /// Rows are always cleared first. A DefaultMarkerCollection gets no rows and a collapsed
        /// table; otherwise the table is visible only when at least one marker is available.
        /// </summary>
        private void OnAvailableMarkersChange()
        {
            _markerTableRows.Clear();
            if (_markerCollection is DefaultMarkerCollection)
            {
                MarkerTableVisible = Visibility.Collapsed;
                return;
            }

            _markerTableRows.AddRange(_markerCollection.CreateMarkerTableRowViewModels(_instrumentViewModel.Instrument));
            MarkerTableVisible = (_markerTableRows.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
