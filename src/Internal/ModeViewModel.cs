/*
 * Presents one mode as a selectable tab. It owns the layout settings, graph panel and marker table
 * view models for the mode and passes attribute changes and finalization on to them. Selecting the
 * tab asks the instrument for a mode change when that mode is not already active. The mode's view
 * is built once and cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.Plugin;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ModeViewModel : BaseViewModel, IModeViewModel, IInstrumentAttributeObserver, IAttributeCollectionObserver, IFinalizeViewModelObserver
    {
        readonly IInstrumentViewModelInternal _instrumentViewModel;
        UserControl _graphPanelView;
        readonly GraphPanelViewModel _graphPanelViewModel;
        readonly UserControl _markerTableContainerView;
        readonly MarkerTableContainerViewModel _markerTableContainerViewModel;
        readonly IMode _mode;

        bool _isSelected;
        UserControl _modeViewControl;

        public ModeViewModel(IMode mode, IInstrumentViewModelInternal instrumentViewModel)
        {
            _mode = mode;
            _instrumentViewModel = instrumentViewModel;

            // The child view models and the marker table view are built here, while the graph
            // panel view is built on first use in GraphPanelView.
            LayoutSettingsViewModel = new LayoutSettingsViewModel(mode.LayoutManager.LayoutSettings, _instrumentViewModel);
            _graphPanelViewModel = new GraphPanelViewModel(_instrumentViewModel, Mode);
            _markerTableContainerViewModel = new MarkerTableContainerViewModel(Mode.MarkerCollection, _instrumentViewModel);
            _markerTableContainerView = new MarkerTableContainerView(MarkerTableContainerViewModel);
        }

        public IMode Mode => _mode;

        public string ModeName => _mode.Name;

        public string ModeDisplayName => _mode.DisplayName;

        public UserControl GraphPanelView
        {
            get
            {
                if (_graphPanelView == null)
                {
                    _graphPanelView = new GraphPanelView(_graphPanelViewModel);
                }
                return _graphPanelView;
            }
        }

        public MarkerTableContainerViewModel MarkerTableContainerViewModel => _markerTableContainerViewModel;

        public UserControl MarkerTableContainerView => _markerTableContainerView;

        public bool IsSelected
        {
            get => _isSelected;
            // Runs the selection logic before raising the notification, and does both on every
            // set, even when the value does not change.
            set
            {
                _isSelected = value;
                OnSelectionChanged();
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Returns the same cached ModeView on every read, and that view's data context is this
        /// view model.
        /// </summary>
        public FrameworkElement ModeViewControl => CreateModeViewContent();

        public LayoutSettingsViewModel LayoutSettingsViewModel { get; }

        /// <summary>
        /// Gets the header of the mode's tab.
        /// </summary>
        public string ModeViewHeader => GetModeViewHeader();

        public FrameworkElement CreateModeViewContent()
        {
            if (_modeViewControl == null)
            {
                _modeViewControl = new ModeView(this);
            }
            return _modeViewControl;
        }

        public string GetModeViewHeader()
        {
            // The tab header uses the mode's Name, not its DisplayName.
            return _mode.Name;
        }

        public void OnAttributeCollectionResize()
        {
            _graphPanelViewModel.OnAttributeCollectionResize();
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // An empty change set is ignored; otherwise the marker table gets the change before
            // the graph panel.
            if (!attributes.Any())
            {
                return;
            }

            if (MarkerTableContainerViewModel != null)
            {
                MarkerTableContainerViewModel.OnChangeAttributes(instrument, attributes);
            }
            _graphPanelViewModel.OnChangeAttributes(instrument, attributes);
        }

        public void PresetLayout()
        {
            // The layout preset runs through the instrument as a committed update action instead
            // of being called directly.
            var updateAction = new UpdateAction(() =>
            {
                _mode.LayoutManager.PresetLayout();
            }, UpdateBehavior.Commit);
            _instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        public void FinalizeViewModel()
        {
            // Only the three child view models are finalized; the cached views are left as they
            // are.
            _graphPanelViewModel.FinalizeViewModel();
            _markerTableContainerViewModel.FinalizeViewModel();
            LayoutSettingsViewModel.FinalizeViewModel();
        }

        void OnSelectionChanged()
        {
            // Deselection does nothing, and selecting the tab of the mode that is already active
            // sends no request. Otherwise the mode change is queued through the instrument with
            // the ModeChange behavior.
            if (IsSelected && _instrumentViewModel.InstrumentMemento.ActiveMode.Name != _mode.Name)
            {
                var updateAction = new UpdateAction(() =>
                    {
                        _instrumentViewModel.InstrumentMemento.ModeManager.ChangeMode(_mode.Name);
                    }, UpdateBehavior.ModeChange);
                _instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
            }
        }
    }
}
