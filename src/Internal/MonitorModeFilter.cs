/*
 * Builds and tracks the enum attributes that filter monitor mode by mode, by measurement and by
 * port. The mode filter offers a disabled option plus each supported mode. Each mode has its own
 * measurement filter, and a read-only placeholder filter is kept under the disabled option's key,
 * so every value the mode filter offers has a matching measurement filter. The port filter starts
 * with only the disabled option and gets its ports when the device-dependent settings are updated.
 * The settings view model reads the viewable filters from here and rebuilds its view when the mode
 * or port filter changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MonitorModeFilter : IMonitorModeFilter
    {
        readonly IEnumAttribute<string> _modeFilterAttribute;
        readonly IEnumAttribute<string> _portFilterAttribute;
        readonly bool _portFilterSupported;
        readonly Dictionary<string, IEnumAttribute<string>> _measurementFilterAttributes;
        /// <summary>
        /// Serves as both the key and the shown text of the disabled option in every filter.
        /// Because it is a field initializer, it is set before the constructor body uses it.
        /// </summary>
        readonly string _displayStringForFilterDisabledOption = Resources.Strings.DisplayStringForMonitorModeFilterDisabledOption;

        public MonitorModeFilter(RFSigAn.IModeManager modeManager)
        {
            _portFilterAttribute = CreatePortFilterAttribute();
            _modeFilterAttribute = CreateModeFilterAttribute(modeManager);
            // Port filtering and the force-all-traces setting are offered if at least one
            // supported mode supports them.
            _portFilterSupported = modeManager.SupportedModes.Any(mode => modeManager.IsSelectedPortSupported(mode));
            IsForceAllTracesEnabledSupported = modeManager.SupportedModes.Any(mode => modeManager.IsForceAllTracesEnabledSupported(mode));

            // Dictionary.Add throws ArgumentException if a supported mode name repeats or equals
            // the disabled option's string.
            _measurementFilterAttributes = new Dictionary<string, IEnumAttribute<string>>
            {
                { _displayStringForFilterDisabledOption, CreateDisabledMeasurementFilterAttributeForMode() }
            };
            foreach (var modeName in modeManager.SupportedModes)
            {
                _measurementFilterAttributes.Add(modeName, CreateMeasurementFilterAttributeForMode(modeName, modeManager));
            }
        }

        public string ModeFilterValue => _modeFilterAttribute.CurrentValue;

        public string MeasurementFilterValue
        {
            get
            {
                // With the mode filter disabled this returns an empty string, and
                // MeasurementFilterEnabled is then false through its first condition.
                if (ModeFilterEnabled)
                {
                    return _measurementFilterAttributes[ModeFilterValue].CurrentValue;
                }

                return string.Empty;
            }
        }

        public bool ModeFilterEnabled => _modeFilterAttribute.CurrentValue != _displayStringForFilterDisabledOption;

        public bool MeasurementFilterEnabled => ModeFilterEnabled && (MeasurementFilterValue != _displayStringForFilterDisabledOption);

        public string PortFilterValue => _portFilterAttribute.CurrentValue;

        public bool PortFilterEnabled => _portFilterAttribute.CurrentValue != _displayStringForFilterDisabledOption;

        public bool IsForceAllTracesEnabledSupported { get; }

        public void UpdateDeviceDependentMonitorModeFilterSettings(IDriverOperations driverOperations, string deviceName, IPinMapService pinMapService)
        {
            UpdateMonitorModePortFilter(driverOperations, deviceName, pinMapService);
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<IAttribute> { _portFilterAttribute, _modeFilterAttribute };
            // Every measurement filter is included, the disabled placeholder too, not only the
            // filter for the current mode.
            attributes.AddRange(_measurementFilterAttributes.Values);
            return attributes;
        }

        public IEnumerable<IViewModelAttribute> GetFilterSettingsViewModelAttributes(IAttributeUpdateStrategy attributeUpdateStrategy)
        {
            // Shows the measurement filter keyed by the current mode filter value, so the
            // read-only placeholder appears while the mode filter is disabled. Hidden attributes,
            // such as a single-mode filter or an unsupported port filter, are dropped.
            return new IEnumAttribute<string>[] { _modeFilterAttribute, _measurementFilterAttributes[ModeFilterValue], _portFilterAttribute }
                .Where(attribute => attribute.Viewable)
                .Select(attribute => attribute.CreateViewModelAttribute(attributeUpdateStrategy, null));
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // Only the mode and port filters are listed, so a change of a measurement filter alone
            // does not rebuild the settings view.
            return new List<IAttribute> { _modeFilterAttribute, _portFilterAttribute };
        }

        private void UpdateMonitorModePortFilter(IDriverOperations driverOperations, string deviceName, IPinMapService pinMapService)
        {
            UpdateSupportedEnumValuePairsInPortFilterAttribute(driverOperations.GetAvailablePorts(), deviceName, pinMapService);
        }

        private void UpdateSupportedEnumValuePairsInPortFilterAttribute(IEnumerable<string> availablePorts, string deviceName, IPinMapService pinMapService)
        {
            var supportedEnumValuePairs = new Dictionary<string, string>() { { _displayStringForFilterDisabledOption, _displayStringForFilterDisabledOption} };
            // If no mode supports ports or no ports are available, the filter shrinks to the
            // disabled option alone, is set to it and is hidden.
            if (!_portFilterSupported || !availablePorts.Any())
            {
                _portFilterAttribute.UpdateSupportedEnumValuePairsAndValue(supportedEnumValuePairs, _displayStringForFilterDisabledOption);
                _portFilterAttribute.Viewable = false;
                return;
            }
            supportedEnumValuePairs.AddRange(PinSiteUtility.GetAvailablePortEnumValuePairs(availablePorts.ToArray(), deviceName, pinMapService));

            // A selected port survives the update only if the new pair set still holds it. For
            // example, a port chosen on one device that the next device does not report falls back
            // to the disabled option.
            var currentValue = _portFilterAttribute.CurrentValue;
            if (!supportedEnumValuePairs.ContainsKey(currentValue))
            {
                currentValue = _displayStringForFilterDisabledOption;
            }

            _portFilterAttribute.UpdateSupportedEnumValuePairsAndValue(supportedEnumValuePairs, currentValue);
            _portFilterAttribute.Viewable = true;
        }

        private IEnumAttribute<string> CreateModeFilterAttribute(RFSigAn.IModeManager modeManager)
        {
            var supportedModes = modeManager.SupportedModes;
            var supportedEnumValuePairs = new Dictionary<string, string>();
            supportedEnumValuePairs.Add(_displayStringForFilterDisabledOption, _displayStringForFilterDisabledOption);
            // Keys are mode names and the shown texts are their display names, so the filter's
            // value is a mode name that indexes the measurement filter dictionary.
            supportedModes.ForEach(modeName => supportedEnumValuePairs.Add(modeName, modeManager.GetModeDisplayName(modeName)));

            const bool defineDefaultStateWhenRegistering = false;
            var modeAttribute = AttributeFactory.CreateEnumAttribute<string>(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.Commit,
                new HelpSource(),
                supportedEnumValuePairs,
                _displayStringForFilterDisabledOption,
                defineDefaultStateWhenRegistering);
            modeAttribute.Label = Resources.Strings.ModeFilterLabel;
            // With exactly one supported mode the filter is hidden and preset to that mode, so
            // ModeFilterEnabled is true and that mode's measurement filter is the one shown.
            if (supportedModes.Count() == 1)
            {
                modeAttribute.Viewable = false;
                // The mode filter attribute values have to be changed after the attribute is defined.
                modeAttribute.CurrentValue = supportedModes.First();
            }
            return modeAttribute;
        }

        private IEnumAttribute<string> CreatePortFilterAttribute()
        {
            var supportedEnumValuePairs = new Dictionary<string, string>() { { _displayStringForFilterDisabledOption, _displayStringForFilterDisabledOption } };
            const bool defineDefaultStateWhenRegistering = true;
            var portAttribute = AttributeFactory.CreateEnumAttribute<string>(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.Commit,
                new HelpSource(),
                supportedEnumValuePairs,
                _displayStringForFilterDisabledOption,
                defineDefaultStateWhenRegistering);
            portAttribute.Label = Resources.Strings.PortFilter;
            return portAttribute;
        }

        private IEnumAttribute<string> CreateMeasurementFilterAttributeForMode(string modeName, RFSigAn.IModeManager modeManager)
        {
            var supportedMeasurements = modeManager.GetSupportedMeasurements(modeName);
            var supportedEnumValuePairs = new Dictionary<string, string>();
            supportedEnumValuePairs.Add(_displayStringForFilterDisabledOption, _displayStringForFilterDisabledOption);
            // Each measurement name is both key and shown text, added after the disabled option
            // that the attribute starts on.
            supportedMeasurements.ForEach(measurement => supportedEnumValuePairs.Add(measurement, measurement));

            const bool defineDefaultStateWhenRegistering = false;
            var attribute = AttributeFactory.CreateEnumAttribute<string>(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.Commit,
                new HelpSource(),
                supportedEnumValuePairs,
                _displayStringForFilterDisabledOption,
                defineDefaultStateWhenRegistering);
            attribute.Label = Resources.Strings.MeasurementFilterLabel;
            return attribute;
        }

        private IEnumAttribute<string> CreateDisabledMeasurementFilterAttributeForMode()
        {
            var supportedEnumValuePairs = new Dictionary<string, string>();
            supportedEnumValuePairs.Add(_displayStringForFilterDisabledOption, _displayStringForFilterDisabledOption);

            const bool defineDefaultStateWhenRegistering = false;
            // Read-only and limited to the disabled option, so no measurement can be chosen while
            // no mode is filtered.
            var attribute = AttributeFactory.CreateEnumAttribute<string>(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Commit,
                new HelpSource(),
                supportedEnumValuePairs,
                _displayStringForFilterDisabledOption,
                defineDefaultStateWhenRegistering);
            attribute.Label = Resources.Strings.MeasurementFilterLabel;
            return attribute;
        }
    }
}
