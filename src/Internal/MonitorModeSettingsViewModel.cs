/*
 * Builds the monitor mode settings panel from the MonitorModeSettings attributes and keeps it
 * current. At construction, and on each layout-changing attribute change, it creates fresh view
 * model attributes, replaces the notification registration and publishes a new SettingsView. A
 * change of the instrument view model's active document is passed on as ActiveDocumentChanged, on
 * which the settings window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.Document.Design;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MonitorModeSettingsViewModel : BaseViewModel, IDisposable
    {
        readonly IInstrumentViewModelInternal _instrumentViewModel;
        readonly MonitorModeSettings _monitorModeSettings;
        readonly IEnumerable<IAttribute> _attributesCausingLayoutChange;
        FrameworkElement _settingsView;
        IDisposable _disposableAttributeActionList;
        IViewModelAttribute _allTracesEnabledViewModelAttribute;
        IEnumerable<IViewModelAttribute> _monitorModeFilterViewModelAttributes;
        bool _isDisposed;

        public event EventHandler ActiveDocumentChanged;

        public MonitorModeSettingsViewModel(MonitorModeSettings monitorModeSettings, IInstrumentViewModelInternal instrumentViewModel)
        {
            _monitorModeSettings = monitorModeSettings;
            _instrumentViewModel = instrumentViewModel;
            // Taken once; later changes to the mode or port filter are matched against this fixed
            // set.
            _attributesCausingLayoutChange = _monitorModeSettings.GetAttributesCausingLayoutChange();

            CreateMonitorModeSettingsAttributesViewAndRegister();

            // Re-raised with this view model as sender and empty arguments.
            _instrumentViewModel.ActiveDocumentChangedEvent += (sender, args) =>
            {
                ActiveDocumentChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public FrameworkElement SettingsView
        {
            get
            {
                return _settingsView;
            }
            private set
            {
                // Raises the notification only when a different element is assigned.
                if (_settingsView != value)
                {
                    _settingsView = value;
                    NotifyPropertyChanged(nameof(SettingsView));
                }
            }
        }

        /// <summary>
        /// A change of an attribute that changes the layout, such as the mode filter that decides
        /// which measurement filter is shown, rebuilds the settings view. Nothing is rebuilt once the
        /// view model is disposed.
        /// </summary>
        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> changedAttributes)
        {
            if (!_isDisposed && _attributesCausingLayoutChange.Intersect(changedAttributes).Any())
            {
                CreateMonitorModeSettingsAttributesViewAndRegister();
            }
        }

        public void Dispose()
        {
            // Repeated calls are harmless; after the first call, OnChangeAttributes stops
            // rebuilding.
            if (!_isDisposed)
            {
                _disposableAttributeActionList?.Dispose();
            }
            _isDisposed = true;
        }

        private IEnumerable<IGroupViewModelAttribute> CreateGroupViewModelAttributes()
        {
            // Builds two groups: an untitled one with the update rate slider and, when supported,
            // the force-all-traces check box, then a filter settings group with the viewable
            // filters.
            var groupViewModelAttributes = new List<IGroupViewModelAttribute>();

            var viewModelAttributesWithoutGroups = ViewModelAttributeFactory.CreateGroupViewModelAttribute(
                string.Empty,
                groupSet: false,
                isGroup: false,
                group: null,
                helpSource: new HelpSource());

            var viewModelAttributes = new List<IViewModelAttribute>();
            viewModelAttributes.AddRange(CreateUpdateRateBuilderViewModelAttribute());
            if (_monitorModeSettings.MonitorModeFilter.IsForceAllTracesEnabledSupported)
            {
                // Reuses the check box attribute that CreateViewModelAttributes stored, so that
                // method must run first.
                viewModelAttributes.Add(_allTracesEnabledViewModelAttribute);
            }
            viewModelAttributesWithoutGroups.Children = viewModelAttributes;

            groupViewModelAttributes.Add(viewModelAttributesWithoutGroups);

            var monitorModeFilterViewModelAttributes = ViewModelAttributeFactory.CreateGroupViewModelAttribute(
                Resources.Strings.FilterSettings,
                groupSet: false,
                isGroup: false,
                group: null,
                helpSource: new HelpSource());
            // The filter attributes likewise come from the field that CreateViewModelAttributes
            // set during the same rebuild.
            monitorModeFilterViewModelAttributes.Children = _monitorModeFilterViewModelAttributes;

            groupViewModelAttributes.Add(monitorModeFilterViewModelAttributes);

            return groupViewModelAttributes;
        }

        private IEnumerable<IViewModelAttribute> CreateUpdateRateBuilderViewModelAttribute()
        {
            var builder = new TierTwoViewModelAttributeBuilder(_instrumentViewModel.Instrument);
            // The slider gets its own view model attribute for the update rate, created on each
            // rebuild with the instrument as update strategy.
            var monitorModeUpdateRateSlider = new MonitorModeUpdateRateSlider(new MonitorModeUpdateRateSliderViewModel(_monitorModeSettings.CreateUpdateRateViewModelAttribute(_instrumentViewModel.Instrument)));
            builder.AddCustomItem(monitorModeUpdateRateSlider);
            return builder.ViewModelAttributes;
        }

        private IEnumerable<IViewModelAttribute> CreateViewModelAttributes(IAttributeUpdateStrategy attributeUpdater)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            if (_monitorModeSettings.MonitorModeFilter.IsForceAllTracesEnabledSupported)
            {
                _allTracesEnabledViewModelAttribute = _monitorModeSettings.ForceAllTracesEnabledAttribute.CreateBooleanViewModelAttribute(attributeUpdater, null, Resources.Strings.ForceAllTracesEnabledLabel, BooleanControlType.CheckBox);
                viewModelAttributes.Add(_allTracesEnabledViewModelAttribute);
            }
            // The filter list depends on the current mode filter value, which picks the
            // measurement filter to show.
            _monitorModeFilterViewModelAttributes = _monitorModeSettings.MonitorModeFilter.GetFilterSettingsViewModelAttributes(attributeUpdater);
            viewModelAttributes.AddRange(_monitorModeFilterViewModelAttributes);
            return viewModelAttributes;
        }

        private void CreateMonitorModeSettingsAttributesViewAndRegister()
        {
            // The instrument is passed as the update strategy. Only the check box and filter
            // attributes are registered for notifications, not the update rate slider.
            var allViewModelAttributes = CreateViewModelAttributes(_instrumentViewModel.Instrument);
            // The previous registration is disposed before the new one is made, so only the latest
            // set of view model attributes stays registered.
            _disposableAttributeActionList?.Dispose();
            _disposableAttributeActionList = RegisterNotificationList(allViewModelAttributes);

            // Runs after CreateViewModelAttributes because CreateGroupViewModelAttributes reads
            // the fields it set. The column width comes from the MonitorModeSettingsGridLength
            // resource.
            SettingsView = InstrumentPanelsViewContentConverter.CreateTierTwoControlContent(
                CreateGroupViewModelAttributes(),
                (GridLength)RFSigAnResources.GetReference()["MonitorModeSettingsGridLength"]);
        }

        private IDisposable RegisterNotificationList(IEnumerable<IViewModelAttribute> allViewModelAttributes)
        {
            return _instrumentViewModel.CreateDisposableViewModelActionList(allViewModelAttributes);
        }
    }
}
