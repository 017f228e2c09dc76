/*
 * Holds the monitor mode settings: the mode, measurement and port filters, an update rate
 * attribute, and a force-all-traces attribute handed in by the caller. The update rate is stored
 * as the natural logarithm of a rate in hertz and turned back into a whole-number interval on
 * demand.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MonitorModeSettings
    {
        const string MonitorModeUpdateRatePreferenceKey = "RFmxMonitorModeUpdateRate";

        readonly IDoubleAttribute _updateRateAttribute;
        readonly double _monitorModeSlowestUpdateRate = 0.010; // Hz
        readonly double _monitorModeFastestUpdateRate = 0.5; // Hz
        readonly double _monitorModeDefaultUpdateRate = 0.2; // Hz

        public MonitorModeSettings(RFSigAn.IModeManager modeManager, IBooleanAttribute forceAllTracesEnabledAttribute)
        {
            MonitorModeFilter = new MonitorModeFilter(modeManager);
            _updateRateAttribute = CreateUpdateRateAttribute();
            ForceAllTracesEnabledAttribute = forceAllTracesEnabledAttribute;
        }

        public MonitorModeFilter MonitorModeFilter
        {
            get; private set;
        }

        public IBooleanAttribute ForceAllTracesEnabledAttribute
        {
            get; private set;
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // The update rate and all filter attributes are listed; the passed-in force-all-traces
            // attribute is not.
            var attributes = new List<IAttribute> { _updateRateAttribute };
            attributes.AddRange(MonitorModeFilter.CollectSynchronizedAttributes());
            return attributes;
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return MonitorModeFilter.GetAttributesCausingLayoutChange();
        }

        public long CalculateUpdateIntervalAsMultipleOfExecutePollInterval()
        {
            // Undoes the logarithm and rounds the reciprocal of the rate to a whole number. The
            // default of 0.2 Hz gives 5, the limits of 0.5 Hz and 0.010 Hz give 2 and 100, and 0.3
            // Hz gives 3.33, which rounds to 3.
            var updateRateInHz = Math.Exp(_updateRateAttribute.CurrentValue);
            return Convert.ToInt64(1 / updateRateInHz);
        }

        public IDoubleViewModelAttribute CreateUpdateRateViewModelAttribute(IAttributeUpdateStrategy attributeUpdater)
        {
            return _updateRateAttribute.CreateViewModelAttribute(attributeUpdater, null) as IDoubleViewModelAttribute;
        }

        private IDoubleAttribute CreateUpdateRateAttribute()
        {
            // The attribute's range and default are logarithms, from about -4.61 to -0.69 with a
            // default of -1.61, so equal slider steps change the rate by equal ratios.
            var minimum = Math.Log(_monitorModeSlowestUpdateRate);
            var maximum = Math.Log(_monitorModeFastestUpdateRate);
            var defaultValue = Math.Log(_monitorModeDefaultUpdateRate);

            var updateRateAttribute = AttributeFactory.CreatePersistentDoubleAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.Commit,
                new HelpSource(),
                UnitsFactory.CreateMetricUnits(Units.None),
                minimum,
                maximum,
                defaultValue,
                MonitorModeUpdateRatePreferenceKey);
            updateRateAttribute.Label = Resources.Strings.MonitorModeUpdateRateLabel;
            return updateRateAttribute;
        }
    }
}
