/*
 * Keeps two integer attributes, both starting at 0 in the given unit, as the lower and upper ends
 * of a graph's x axis, and exposes their current values as Min and Max. After
 * RegisterAttributeActionList has run, a change to either attribute narrows the allowed range of
 * the other, so the minimum cannot go above the maximum or the reverse. UpdateXAxisRange turns Min
 * and Max into XAxisRange, while the range-driven overrides push a given range back into the
 * attributes. If the minimum still ends up above the maximum, both attributes are widened to the
 * full long range and reset to their defaults.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Range = NationalInstruments.Controls.Range;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Holds the min and max values for an integer x axis graph.
    /// </summary>
    public class IntegerXAxisGraphConfiguration : BaseXAxisGraphConfiguration<long>
    {
        private readonly IIntegerAttribute _xAxisMinimumAttribute;
        private readonly IIntegerAttribute _xAxisMaximumAttribute;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerXAxisGraphConfiguration" /> class.
        /// </summary>
        /// <param name="unit">x axis unit.</param>
        public IntegerXAxisGraphConfiguration(Units unit)
        {
            _xAxisMinimumAttribute = GraphConfigurationAttributeFactory.CreateIntegerAttribute(0, unit);
            _xAxisMaximumAttribute = GraphConfigurationAttributeFactory.CreateIntegerAttribute(0, unit);
        }
        /// <summary>
        /// Get x axis minimum attribute
        /// </summary>
        public override IAttribute XAxisMinimumAttribute
        {
            get { return _xAxisMinimumAttribute; }
        }

        /// <summary>
        /// Get X axis maximum attribute
        /// </summary>
        public override IAttribute XAxisMaximumAttribute
        {
            get { return _xAxisMaximumAttribute; }
        }

        /// <summary>
        /// Gets the X-axis range.
        /// </summary>
        public override Range<long> XAxisRange { get; set; }

        /// <summary>
        /// Gets the minimum x-axis value.
        /// </summary>
        public override long Min
        {
            get { return _xAxisMinimumAttribute.CurrentValue; }
        }

        /// <summary>
        /// Gets the maximum x-axis value.
        /// </summary>
        public override long Max
        {
            get { return _xAxisMaximumAttribute.CurrentValue; }
        }
        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisAutoScaleAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return XAxisAutoScaleAttribute.CreateBooleanViewModelAttribute(instrumentViewModel.Instrument, null, Strings.XAxisAutoScale);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisMaximumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return _xAxisMaximumAttribute.CreateIntegerViewModelAttribute(instrumentViewModel.Instrument, null, Strings.XAxisMaximum);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisMinimumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return _xAxisMinimumAttribute.CreateIntegerViewModelAttribute(instrumentViewModel.Instrument, null, Strings.XAxisMinimun);
        }

        /// <inheritdoc/>
        public override void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList)
        {
            // The base registrations are kept, and the two cross-links below are added on top of
            // them.
            base.RegisterAttributeActionList(instrumentViewModel, actionList);
            // When the min or max x axis value changes, update the range for the other.
            actionList.Add(_xAxisMinimumAttribute, () => UpdateXAxisMaximumAttributeRange(instrumentViewModel));
            actionList.Add(_xAxisMaximumAttribute, () => UpdateXAxisMinimumAttributeRange(instrumentViewModel));
        }

        /// <summary>
        ///  Updates the XAxisRange based on XAxisMinimumAttribute and XAxisMaximumAttribute.
        /// </summary>
        /// <param name="valueFormatter">valueFormatter.</param>
        public override void UpdateXAxisRange(ValueFormatter valueFormatter)
        {
            // The range is built straight from the current attribute values, so it reflects
            // whatever the user last set for the minimum and maximum.
            Range.TryCreate(Min, Max, out Range<long> range);
            XAxisRange = range;
        }
        /// <inheritdoc/>
        protected override void HandleOutOfRangeXAxisMinMaxAttributesValue()
        {
            // The min value should not exceed the max value and vice versa.
            if (_xAxisMinimumAttribute.CurrentValue > _xAxisMaximumAttribute.CurrentValue)
            {
                // Both attributes are reset together because the range each one has was narrowed
                // by the other's value, and fixing only one would leave the pair inconsistent.
                ResetXAxisMinMaxAttributesRangeAndValue();
            }
        }
        /// <inheritdoc/>
        protected override void ResetXAxisMinMaxAttributesRangeAndValue()
        {
            // The range is widened to the full long span before the value is reset, which removes
            // the limit set by the other attribute so the default can be taken.
            _xAxisMinimumAttribute.UpdateRange(long.MinValue, long.MaxValue, _xAxisMinimumAttribute.Units);
            _xAxisMinimumAttribute.ResetValueToDefault();

            _xAxisMaximumAttribute.UpdateRange(long.MinValue, long.MaxValue, _xAxisMaximumAttribute.Units);
            _xAxisMaximumAttribute.ResetValueToDefault();
        }

        /// <inheritdoc/>
        protected override void UpdateXAxisMaxAttributeRangeAndValue(NationalInstruments.Controls.Primitives.ValueFormatter valueFormatter, Range<long> xAxisRange)
        {
            // The maximum takes its value from the upper end of the given range and its lower
            // limit from the range's minimum, while keeping its own current upper limit.
            _xAxisMaximumAttribute.UpdateRangeAndValue(xAxisRange.Maximum, xAxisRange.Minimum, _xAxisMaximumAttribute.Maximum, _xAxisMaximumAttribute.Units);
        }

        /// <inheritdoc/>
        protected override void UpdateXAxisMinAttributeRangeAndValue(ValueFormatter valueFormatter, Range<long> xAxisRange)
        {
            // This mirrors the maximum side: the value comes from the range's minimum, the
            // attribute keeps its own lower limit, and the range's maximum becomes the upper
            // limit.
            _xAxisMinimumAttribute.UpdateRangeAndValue(xAxisRange.Minimum, _xAxisMinimumAttribute.Minimum, xAxisRange.Maximum, _xAxisMinimumAttribute.Units);
        }

        private void UpdateXAxisMinimumAttributeRange(IInstrumentViewModel instrumentViewModel)
        {
            // The new upper bound is the maximum's current value, and the existing lower bound is
            // kept; the change is applied through the instrument as an UpdateAction that resets
            // attributes into a valid state.
            UpdateAction updateAction = new UpdateAction(() => _xAxisMinimumAttribute.UpdateRange(_xAxisMinimumAttribute.Minimum, _xAxisMaximumAttribute.CurrentValue, _xAxisMinimumAttribute.Units), UpdateBehavior.ResetAttributesInValidState);
            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        private void UpdateXAxisMaximumAttributeRange(IInstrumentViewModel instrumentViewModel)
        {
            // The new lower bound is the minimum's current value, and the existing upper bound is
            // kept, so the maximum cannot be set below the minimum.
            UpdateAction updateAction = new UpdateAction(() => _xAxisMaximumAttribute.UpdateRange(_xAxisMinimumAttribute.CurrentValue, _xAxisMaximumAttribute.Maximum, _xAxisMaximumAttribute.Units), UpdateBehavior.ResetAttributesInValidState);
            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }
    }
}
