/*
 * Holds a graph's Y-axis minimum, maximum and optional auto-scale attributes, and keeps each limit
 * bounded by the other: the minimum's upper bound follows the maximum's value, and the maximum's
 * lower bound follows the minimum's value. User edits go through the actions registered in
 * RegisterAttributeActionList. These run as measurement-invalidating hardware updates that tighten
 * the other limit's bound and refresh the cached range. Setting YAxisRange, resetting and
 * importing configuration first widen the bounds, then write values back through
 * SetYAxisAttributes. While auto-scale is on, both limits are marked Inactive and are not written
 * by SetYAxisAttributes or exchanged with stored configuration.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class DefaultGraphConfiguration : IAnalogGraphConfiguration
    {
        /// <summary>
        /// Cached Y range. The value-change actions and InitializeAutoScale write it directly, but
        /// only the YAxisRange setter pushes it into the attributes.
        /// </summary>
        private Range<double> _yAxisRange;

        /// <summary>
        /// Passes a null X-axis configuration, so every X-axis forwarding call below is skipped for
        /// instances built this way.
        /// </summary>
        public DefaultGraphConfiguration(double minValue, double maxValue, Units unit, bool isAutoScaleSupported, bool defaultAutoScaleValue) 
            : this(minValue, maxValue, unit, isAutoScaleSupported, defaultAutoScaleValue, default(IXAxisGraphConfiguration))
        {
        }

        /// <summary>
        /// Builds the limits with a numerator/denominator unit pair and bounds each by the other's
        /// starting value. For example, min -100 and max 10 give the minimum a range up to 10 and
        /// the maximum a range from -100.
        /// </summary>
        public DefaultGraphConfiguration(double minValue, double maxValue, Units numeratorUnit, Units denominatorUnit, bool isAutoScaleSupported, bool defaultAutoScaleValue, IXAxisGraphConfiguration xAxisGraphConfiguration)
        {
            YAxisMinimumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(minValue, numeratorUnit, denominatorUnit, double.MinValue, maxValue, 3);
            YAxisMaximumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(maxValue, numeratorUnit, denominatorUnit, minValue, double.MaxValue, 3);
            // Must run after both attributes exist, because it may mark them Inactive.
            InitializeAutoScale(minValue, maxValue, isAutoScaleSupported, defaultAutoScaleValue);
            XAxisGraphConfiguration = xAxisGraphConfiguration;
        }

        public DefaultGraphConfiguration(double minValue, double maxValue, Units unit, bool isAutoScaleSupported, bool defaultAutoScaleValue, IXAxisGraphConfiguration xAxisGraphConfiguration)
        {
            YAxisMinimumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(minValue, unit, double.MinValue, maxValue, 3);
            YAxisMaximumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(maxValue, unit, minValue, double.MaxValue, 3);
            InitializeAutoScale(minValue, maxValue, isAutoScaleSupported, defaultAutoScaleValue);
            XAxisGraphConfiguration = xAxisGraphConfiguration;
        }

        public bool IsAutoScaleSupported { get; private set; }

        public IBooleanAttribute AutoScaleAttribute { get; private set; }

        public IDoubleAttribute YAxisMaximumAttribute { get; private set; }

        public IDoubleAttribute YAxisMinimumAttribute { get; private set; }

        public Range<double> YAxisRange
        {
            get => _yAxisRange;

            set
            {
                // Equal ranges skip the write-back, so assigning the current range leaves
                // attribute values and bounds unchanged.
                if (_yAxisRange != value)
                {
                    _yAxisRange = value;
                    SetYAxisAttributes();
                }
            }
        }

        public IXAxisGraphConfiguration XAxisGraphConfiguration { get; }

        /// <summary>
        /// Replaces the unit of both Y-axis attributes. The casts require
        /// NumericAttribute&lt;double&gt; instances and throw InvalidCastException for any other
        /// implementation.
        /// </summary>
        public void UpdateUnits(IUnits targetUnits)
        {
            ((NumericAttribute<double>)YAxisMinimumAttribute).Units = targetUnits.Duplicate();
            ((NumericAttribute<double>)YAxisMaximumAttribute).Units = targetUnits.Duplicate();
        }

        /// <summary>
        /// Converts the Y-axis limits into the given power units; the values are kept as they are.
        /// </summary>
        public void UpdatePowerUnits(string targetUnits)
        {
            // Each attribute's current power unit is recovered from its formatted unit string, so
            // conversion starts from the unit the attribute shows now.
            Units targetEnumUnits = PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(targetUnits);
            YAxisMinimumAttribute.ConvertUnits(PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(YAxisMinimumAttribute.Units.FormattedUnits), targetEnumUnits, PowerUnitsUtility.NoopUnitConverter);
            YAxisMaximumAttribute.ConvertUnits(PowerUnitsUtility.GetUnitsForPowerUnitsStringValue(YAxisMaximumAttribute.Units.FormattedUnits), targetEnumUnits, PowerUnitsUtility.NoopUnitConverter);
        }

        /// <summary>
        /// Returns minimum, maximum, then auto-scale when supported, then any X-axis attributes.
        /// ResetValuesToDefault resets exactly this list.
        /// </summary>
        public virtual IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var allAttributes = new List<IAttribute> { YAxisMinimumAttribute, YAxisMaximumAttribute };
            if (IsAutoScaleSupported)
            {
                allAttributes.Add(AutoScaleAttribute);
            }

            if (XAxisGraphConfiguration != null)
            {
                allAttributes.AddRange(XAxisGraphConfiguration.CollectSynchronizedAttributes());
            }

            return allAttributes;
        }

        public virtual void ResetValuesToDefault()
        {
            XAxisGraphConfiguration?.ResetValuesToDefault();

            // Widens both bounds before defaults are restored, so neither default is limited by
            // the other attribute's current value.
            ResetYAxisRange();

            // X-axis attributes are reset again here because they are part of the collected list.
            CollectSynchronizedAttributes().ForEach(attribute => attribute.ResetValueToDefault());

            // ResetYAxisRange left the cache at the full double range, so this assignment normally
            // differs from it and pushes the defaults through SetYAxisAttributes, restoring the
            // cross bounds.
            YAxisRange = new Range<double>(YAxisMinimumAttribute.CurrentValue, YAxisMaximumAttribute.CurrentValue);
        }

        public virtual void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            // The cast requires the concrete lexicon, which supplies the keys for auto-scale and
            // both Y limits.
            var rfsiganLexicon = (ConfigurationLexicon)lexicon;

            if (IsAutoScaleSupported)
            {
                // Auto-scale is exchanged first so that, on import, the check below sees the
                // loaded value.
                lexicon.ExchangeConfiguration(container, rfsiganLexicon.AutoScale, AutoScaleAttribute, export);

                // With auto-scale on, stored limits are neither written nor read.
                if (!AutoScaleAttribute.CurrentValue)
                {
                    ExchangeYAxisMinMaxAttributesConfiguration(lexicon, container, export, rfsiganLexicon);
                }
            }
            else
            {
                ExchangeYAxisMinMaxAttributesConfiguration(lexicon, container, export, rfsiganLexicon);
            }

            XAxisGraphConfiguration?.ExchangeConfiguration(lexicon, container, export);
        }

        public virtual void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList)
        {
            if (IsAutoScaleSupported)
            {
                // The lambdas read CurrentValue when the action fires, so each handler gets the
                // newly set value.
                actionList.Add(AutoScaleAttribute, () => OnAutoScaleChange(instrumentViewModel));
            }

            actionList.Add(YAxisMaximumAttribute, () => OnMaximumValueChange(instrumentViewModel, YAxisMaximumAttribute.CurrentValue));

            actionList.Add(YAxisMinimumAttribute, () => OnMinimumValueChange(instrumentViewModel, YAxisMinimumAttribute.CurrentValue));

            XAxisGraphConfiguration?.RegisterAttributeActionList(instrumentViewModel, actionList);
        }

        /// <summary>
        /// Re-applies the Inactive marking from the current auto-scale value. The null check
        /// matches IsAutoScaleSupported because the attribute is only created when auto-scale is
        /// supported.
        /// </summary>
        public virtual void CheckState()
        {
            if (AutoScaleAttribute != null)
            {
                if (AutoScaleAttribute.CurrentValue)
                {
                    YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                    YAxisMinimumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                }
                else
                {
                    YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                    YAxisMinimumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                }
            }

            XAxisGraphConfiguration?.CheckState();
        }

        private void ExchangeYAxisMinMaxAttributesConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export, ConfigurationLexicon rfsiganLexicon)
        {
            // On import the limits are made editable and fully widened, so stored values load
            // without the bounds left over from the current values.
            if (!export)
            {
                YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                YAxisMinimumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                ResetYAxisRange();
            }

            lexicon.ExchangeConfiguration(container, rfsiganLexicon.YAxisMaximum, YAxisMaximumAttribute, export);
            lexicon.ExchangeConfiguration(container, rfsiganLexicon.YAxisMinimum, YAxisMinimumAttribute, export);

            if (!export)
            {
                // Writes the loaded pair back through the setter, which restores the cross bounds.
                YAxisRange = new Range<double>(YAxisMinimumAttribute.CurrentValue, YAxisMaximumAttribute.CurrentValue);
            }
        }

        private void ResetYAxisRange()
        {
            // Sets the field directly to bypass the setter, so no values are written. The
            // maximum's lower bound drops to double.MinValue and the minimum's upper bound rises
            // to double.MaxValue.
            _yAxisRange = new Range<double>(double.MinValue, double.MaxValue);
            UpdateYAxisMaximumAttributeRange(double.MinValue);
            UpdateYAxisMinimumAttributeRange(double.MaxValue);
        }

        /// <summary>
        /// Runs when the minimum changes, so the maximum can no longer go below the new minimum.
        /// For example, minimum -80 makes the maximum's range [-80, double.MaxValue]. The cache is
        /// updated through the field, so attribute values are not rewritten.
        /// </summary>
        private void OnMinimumValueChange(IInstrumentViewModel instrumentViewModel, double minValue)
        {
            var updateAction = new UpdateAction(() =>
            {
                UpdateYAxisMaximumAttributeRange(minValue);
                _yAxisRange = new Range<double>(YAxisMinimumAttribute.CurrentValue, YAxisMaximumAttribute.CurrentValue);
            }, UpdateBehavior.InvalidatesMeasurement);
            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        private void UpdateYAxisMaximumAttributeRange(double minValue)
        {
            YAxisMaximumAttribute.UpdateRange(minValue, double.MaxValue, YAxisMaximumAttribute.Units);
        }

        /// <summary>
        /// Mirror of OnMinimumValueChange: the new maximum becomes the minimum attribute's upper
        /// bound.
        /// </summary>
        private void OnMaximumValueChange(IInstrumentViewModel instrumentViewModel, double maxValue)
        {
            var updateAction = new UpdateAction(() =>
            {
                UpdateYAxisMinimumAttributeRange(maxValue);
                _yAxisRange = new Range<double>(YAxisMinimumAttribute.CurrentValue, YAxisMaximumAttribute.CurrentValue);
            }, UpdateBehavior.InvalidatesMeasurement);

            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        private void UpdateYAxisMinimumAttributeRange(double maxValue)
        {
            YAxisMinimumAttribute.UpdateRange(double.MinValue, maxValue, YAxisMinimumAttribute.Units);
        }

        /// <summary>
        /// Turning auto-scale off makes the limits editable again and writes the cached range back,
        /// restoring the last manual limits.
        /// </summary>
        private void OnAutoScaleChange(IInstrumentViewModel instrumentViewModel)
        {
            var updateAction = new UpdateAction(() =>
            {
                if (AutoScaleAttribute.CurrentValue)
                {
                    YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                    YAxisMinimumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                }
                else
                {
                    YAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                    YAxisMinimumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                    SetYAxisAttributes();
                }
            }, UpdateBehavior.InvalidatesMeasurement);

            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        private void SetYAxisAttributes()
        {
            // Short-circuiting keeps the null AutoScaleAttribute from being read when auto-scale
            // is unsupported. For example, range (-100, 10) sets the maximum to 10 within [-100,
            // double.MaxValue] and the minimum to -100 within [double.MinValue, 10].
            if (!IsAutoScaleSupported || !AutoScaleAttribute.CurrentValue)
            {
                YAxisMaximumAttribute.UpdateRangeAndValue(_yAxisRange.Maximum, _yAxisRange.Minimum, double.MaxValue, YAxisMaximumAttribute.Units);
                YAxisMinimumAttribute.UpdateRangeAndValue(_yAxisRange.Minimum, double.MinValue, _yAxisRange.Maximum, YAxisMinimumAttribute.Units);
            }
        }

        private void InitializeAutoScale(double minValue, double maxValue, bool isAutoScaleSupported, bool defaultAutoScaleValue)
        {
            IsAutoScaleSupported = isAutoScaleSupported;
            AutoScaleAttribute = IsAutoScaleSupported ? GraphConfigurationAttributeFactory.CreateAutoScaleButton(defaultAutoScaleValue) : null;

            // Starting with auto-scale on marks both limits Inactive from the outset, the same
            // state OnAutoScaleChange sets.
            if (IsAutoScaleSupported & defaultAutoScaleValue)
            {
                YAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                YAxisMinimumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
            }

            // Seeds the cache directly; the constructor already gave the attributes these values.
            _yAxisRange = new Range<double>(minValue, maxValue);
        }
    }
}
