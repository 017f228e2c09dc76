/*
 * Holds a power graph's Y-axis settings as attributes: an auto-scale button, a range in dB, a
 * maximum in the given unit, and a lock that ties the maximum to a reference-level result
 * attribute. The visible Y range is never stored; it is derived as maximum minus range up to
 * maximum. While locked, the maximum is set from the reference level and is read-only; unlocking
 * makes it writable. Reference-level changes and lock toggles are registered with an action list
 * and applied through queued UpdateAction objects with ResetReference behavior. X-axis work for
 * synchronization, reset, configuration exchange, action registration and state checks is
 * delegated to the XAxisGraphConfiguration.
 */
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BasePowerGraphConfiguration : IPowerGraphConfiguration
    {
        /// <summary>
        /// The only source of the default Y maximum; it must be non-null before the constructor
        /// computes that default.
        /// </summary>
        private readonly IDoubleAttribute _referenceLevelResultAttribute;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePowerGraphConfiguration"/> class.
        /// </summary>
        /// <param name="defaultRange">Default Y-axis range.</param>
        /// <param name="referenceLevelResultAttribute">Reference level result attribute.</param>
        /// <param name="unit"><see cref="Units"/> for power attributes.</param>
        /// <param name="xAxisGraphConfiguration">xAxisGraphConfiguration for X-axis attributes.</param>
        protected BasePowerGraphConfiguration(double defaultRange, IDoubleAttribute referenceLevelResultAttribute, Units unit, IXAxisGraphConfiguration xAxisGraphConfiguration)
        {
            _referenceLevelResultAttribute = referenceLevelResultAttribute;
            // The auto-scale button starts off.
            AutoScaleAttribute = GraphConfigurationAttributeFactory.CreateAutoScaleButton(false);
            // The range is a span, kept in dB and never negative.
            YAxisRangeAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(
                defaultRange,
                Units.dB,
                0,
                double.MaxValue,
                3);
            YAxisMaximumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(
                CalculateDefaultYAxisMaximum(),
                unit,
                double.MinValue,
                double.MaxValue,
                3);
            YAxisMaximumValueLock = GraphConfigurationAttributeFactory.CreateAutoCheckBox();
            // The maximum starts read-only, as it is while locked to the reference level.
            YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.ReadOnly);
            XAxisGraphConfiguration = xAxisGraphConfiguration;
        }

        public IBooleanAttribute AutoScaleAttribute { get; private set; }

        public IDoubleAttribute YAxisMaximumAttribute { get; private set; }

        public IDoubleAttribute YAxisRangeAttribute { get; private set; }

        public IBooleanAttribute YAxisMaximumValueLock { get; private set; }

        public Range<double> YAxisRange
        {
            get
            {
                // Example: a maximum of -10 and a range of 120 give a range from -130 to -10.
                return new Range<double>(
                    YAxisMaximumAttribute.CurrentValue - YAxisRangeAttribute.CurrentValue,
                    YAxisMaximumAttribute.CurrentValue);
            }

            set
            {
                // When unlocked, the maximum follows the incoming value; when locked, the incoming
                // maximum is ignored and the maximum is reset to the reference level only if it
                // has drifted from it.
                if (!YAxisMaximumValueLock.CurrentValue)
                {
                    YAxisMaximumAttribute.CurrentValue = value.Maximum;
                }
                else if (YAxisMaximumAttribute.CurrentValue != CalculateDefaultYAxisMaximum())
                {
                    UpdateDefaultYMaximum();
                }

                // The range is measured from the resulting maximum: a maximum of -10 and a minimum
                // of -130 store 120, while a minimum of 0 would give -10, which is clamped to
                // 1e-15 so the span stays positive.
                double range = YAxisMaximumAttribute.CurrentValue - value.Minimum;
                YAxisRangeAttribute.CurrentValue = range <= 0 ? 1e-15 : range;
            }
        }

        public IXAxisGraphConfiguration XAxisGraphConfiguration { get; }

        public virtual IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<IAttribute>()
            {
                this.AutoScaleAttribute,
                this.YAxisRangeAttribute,
                this.YAxisMaximumAttribute,
                this.YAxisMaximumValueLock,
            };

            // X-axis attributes are added after the four Y-axis attributes.
            attributes.AddRange(this.XAxisGraphConfiguration.CollectSynchronizedAttributes());

            return attributes;
        }

        public virtual void ResetValuesToDefault()
        {
            this.AutoScaleAttribute.ResetValueToDefault();
            this.YAxisRangeAttribute.ResetValueToDefault();
            this.YAxisMaximumAttribute.ResetValueToDefault();
            this.YAxisMaximumValueLock.ResetValueToDefault();
            // Resetting the values does not restore the read-only state, so it is set again here.
            this.YAxisMaximumAttribute.MarkReadOnly();
            this.XAxisGraphConfiguration?.ResetValuesToDefault();
        }

        public virtual void ExchangeConfiguration(IConfigurationLexicon lexicon, Newtonsoft.Json.Linq.JContainer container, bool export)
        {
            // The lexicon must be a ConfigurationLexicon, because the cast throws otherwise.
            var configurationLexicon = (ConfigurationLexicon)lexicon;
            lexicon.ExchangeConfiguration(container, configurationLexicon.AutoScale, this.AutoScaleAttribute, export);
            lexicon.ExchangeConfiguration(container, configurationLexicon.YAxisRange, this.YAxisRangeAttribute, export);
            lexicon.ExchangeConfiguration(container, configurationLexicon.LockToReference, this.YAxisMaximumValueLock, export);

                // The lock is exchanged first, so on import the lock just read decides whether the
                // maximum is exchanged; a locked maximum is not written or read, because it comes
                // from the reference level.
                if (!YAxisMaximumValueLock.CurrentValue)
                {
                    YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.ReadOnly);
                    lexicon.ExchangeConfiguration(container, configurationLexicon.YAxisMaximum, YAxisMaximumAttribute, export);
                }

            this.XAxisGraphConfiguration?.ExchangeConfiguration(lexicon, container, export);
        }

        public void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList)
        {
            // A reference-level change resyncs a locked maximum, and a lock toggle locks or frees
            // it.
            actionList.Add(_referenceLevelResultAttribute, () => this.UpdateDefaultYMaximum(instrumentViewModel));
            actionList.Add(this.YAxisMaximumValueLock, () => this.OnYAxisMaximumValueLockChange(instrumentViewModel));
            this.XAxisGraphConfiguration.RegisterAttributeActionList(instrumentViewModel, actionList);
        }

        public void UpdatePowerUnits(string targetUnits)
        {
            Units targetEnumUnits = PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(targetUnits);
            // The maximum is converted from its current units to the target units.
            YAxisMaximumAttribute.ConvertUnits(PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(YAxisMaximumAttribute.Units.FormattedUnits), targetEnumUnits, PowerUnitsUtility.NoopUnitConverter);

            // For target units starting with "dB", the range is converted to plain dB instead of
            // the target unit; other targets use the same units as the maximum.
            if (targetUnits.StartsWith("dB"))
            {
                targetEnumUnits = Units.dB;
            }

            YAxisRangeAttribute.ConvertUnits(PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(YAxisRangeAttribute.Units.FormattedUnits), targetEnumUnits, PowerUnitsUtility.NoopUnitConverter);
        }

        public void CheckState()
        {
            if (this.YAxisMaximumValueLock != null)
            {
                // Locked: the maximum is written with the reference level and made read-only
                // again; unlocked: it is left writable.
                if (this.YAxisMaximumValueLock.CurrentValue)
                {
                    this.YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.ReadOnly);
                    this.YAxisMaximumAttribute.CurrentValue = CalculateDefaultYAxisMaximum();
                    this.YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.ReadOnly);
                }
                else
                {
                    this.YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.ReadOnly);
                }
            }

            this.XAxisGraphConfiguration.CheckState();
        }

        private void OnYAxisMaximumValueLockChange(IInstrumentViewModel instrumentViewModel)
        {
            // Both branches are queued as hardware updates rather than run immediately.
            if (this.YAxisMaximumValueLock.CurrentValue)
            {
                UpdateAction action = new UpdateAction(
                    this.UpdateDefaultYMaximum,
                    UpdateBehavior.ResetReference);
                instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
            else
            {
                UpdateAction action = new UpdateAction(
                    () => this.YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.ReadOnly),
                    UpdateBehavior.ResetReference);
                instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
            }
        }

        private void UpdateDefaultYMaximum(IInstrumentViewModel instrumentViewModel)
        {
            // No update is queued when unlocked or when the maximum already equals the reference
            // level.
            if (!this.YAxisMaximumValueLock.CurrentValue || this.YAxisMaximumAttribute.CurrentValue == CalculateDefaultYAxisMaximum())
            {
                return;
            }

            UpdateAction action = new UpdateAction(this.UpdateDefaultYMaximum, UpdateBehavior.ResetReference);
            instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
        }

        private void UpdateDefaultYMaximum()
        {
            // The read-only modifier is lifted only around the write and then restored, so the
            // maximum stays read-only while locked.
            this.YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.ReadOnly);
            this.YAxisMaximumAttribute.CurrentValue = CalculateDefaultYAxisMaximum();
            this.YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.ReadOnly);
        }

        /// <summary>
        /// The default maximum is the reference level itself; with a reference level of 0 and a
        /// range of 120, the Y axis spans -120 to 0.
        /// </summary>
        private double CalculateDefaultYAxisMaximum()
        {
            return (this._referenceLevelResultAttribute.CurrentValue);
        }
    }
}
