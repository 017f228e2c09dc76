/*
 * Supplies double-valued x-axis minimum and maximum attributes, both starting at 0 with an
 * unbounded range and a caller-chosen digit count. Editing one limit, through the actions
 * registered in RegisterAttributeActionList, runs a measurement-invalidating hardware update that
 * bounds the other limit by the new value. The protected overrides either write a given range and
 * formatting into each attribute or reset both limits when the minimum exceeds the maximum.
 * UpdateXAxisRange rebuilds XAxisRange from the current attribute values.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Range = NationalInstruments.Controls.Range;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    ///    <see cref="IXAxisGraphConfiguration{TData}"/>
    ///    for double measurements.
    /// </summary>
    public class DoubleXAxisGraphConfiguration : BaseXAxisGraphConfiguration<double>
    {
        /// <summary>
        /// Digit count used both when creating the attributes and by GetFormattingInfo.
        /// </summary>
        private readonly int _noOfDigits;
        private readonly IDoubleAttribute _xAxisMinimumAttribute;
        private readonly IDoubleAttribute _xAxisMaximumAttribute;

        /// <summary>
        ///   Initializes a new instance of the DoubleXAxisGraphConfiguration
        ///   class.
        /// </summary>
        /// <param name="unit">x-axis unit enum.</param>
        /// <param name="noOfDigits">The number of digits.</param>
        public DoubleXAxisGraphConfiguration(Units unit, int noOfDigits)
        {
            _noOfDigits = noOfDigits;
            // Both limits start at 0 with the full double range, so neither bounds the other until
            // an edit action runs.
            _xAxisMinimumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(0, unit, double.MinValue, double.MaxValue, noOfDigits);
            _xAxisMaximumAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(0, unit, double.MinValue, double.MaxValue, noOfDigits);
        }

        /// <inheritdoc/>
        public override IAttribute XAxisMinimumAttribute => _xAxisMinimumAttribute;

        /// <inheritdoc/>
        public override IAttribute XAxisMaximumAttribute => _xAxisMaximumAttribute;

        /// <inheritdoc/>
        public override Range<double> XAxisRange { get; set; }

        /// <inheritdoc/>
        public override double Min => _xAxisMinimumAttribute.CurrentValue;

        /// <inheritdoc/>
        public override double Max => _xAxisMaximumAttribute.CurrentValue;

        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisAutoScaleAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            // The auto-scale attribute comes from the base type and is shown as a radio-button
            // boolean.
            return XAxisAutoScaleAttribute.CreateBooleanViewModelAttribute(
                instrumentViewModel.Instrument, 
                null, 
                Strings.XAxisAutoScale,
                BooleanControlType.RadioButton);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisMaximumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return _xAxisMaximumAttribute.CreateDoubleViewModelAttribute(
                instrumentViewModel.Instrument,
                null,
                Strings.XAxisMaximum,
                NumericTextBoxInteractionModes.Editing);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateXAxisMinimumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return _xAxisMinimumAttribute.CreateDoubleViewModelAttribute(
                instrumentViewModel.Instrument,
                null,
                Strings.XAxisMinimun,
                NumericTextBoxInteractionModes.Editing);
        }

        /// <inheritdoc/>
        public override void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList)
        {
            // Base registrations run first. The two added actions cross-link the limits: a new
            // minimum sets the maximum's lower bound, and a new maximum sets the minimum's upper
            // bound.
            base.RegisterAttributeActionList(instrumentViewModel, actionList);

            actionList.Add(_xAxisMinimumAttribute, () => UpdateXAxisMaximumAttributeRange(instrumentViewModel));
            actionList.Add(_xAxisMaximumAttribute, () => UpdateXAxisMinimumAttributeRange(instrumentViewModel));
        }

        /// <inheritdoc/>
        public override void UpdateXAxisRange(ValueFormatter valueFormatter)
        {
            // The range is built from the current attribute values, and the success result of
            // TryCreate is discarded.
            _ = Range.TryCreate(Min, Max, out var range);
            XAxisRange = range;
        }

        /// <inheritdoc/>
        protected override void HandleOutOfRangeXAxisMinMaxAttributesValue()
        {
            // Only a strict inversion triggers a reset. For example, minimum 5 with maximum 2 puts
            // both back to defaults with full ranges, while equal values are kept.
            if (_xAxisMinimumAttribute.CurrentValue > _xAxisMaximumAttribute.CurrentValue)
            {
                ResetXAxisMinMaxAttributesRangeAndValue();
            }
        }

        /// <inheritdoc/>
        protected override void ResetXAxisMinMaxAttributesRangeAndValue()
        {
            // Widening each range before resetting lets the default be restored regardless of
            // bounds set by earlier edits.
            _xAxisMinimumAttribute.UpdateRange(double.MinValue, double.MaxValue, _xAxisMinimumAttribute.Units);
            _xAxisMinimumAttribute.ResetValueToDefault();
            _xAxisMaximumAttribute.UpdateRange(double.MinValue, double.MaxValue, _xAxisMaximumAttribute.Units);
            _xAxisMaximumAttribute.ResetValueToDefault();
        }

        /// <inheritdoc/>
        protected override void UpdateXAxisMaxAttributeRangeAndValue(ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            // The value becomes the range maximum, the lower bound the range minimum, and the
            // upper bound keeps the attribute's own maximum. For example, range (0, 100) gives
            // value 100 within [0, existing maximum].
            _xAxisMaximumAttribute.UpdateRangeAndValue(xAxisRange.Maximum, xAxisRange.Minimum, _xAxisMaximumAttribute.Maximum, _xAxisMaximumAttribute.Units);
            var (formattingMode, numberOfDigits, useEngFormat) = GetFormattingInfo(valueFormatter);
            _xAxisMaximumAttribute.UpdateFormatting(formattingMode, numberOfDigits, useEngFormat);
        }

        /// <inheritdoc/>
        protected override void UpdateXAxisMinAttributeRangeAndValue(ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            // The value becomes the range minimum and the upper bound the range maximum, while the
            // lower bound stays at the attribute's own minimum.
            _xAxisMinimumAttribute.UpdateRangeAndValue(xAxisRange.Minimum, _xAxisMinimumAttribute.Minimum, xAxisRange.Maximum, _xAxisMinimumAttribute.Units);
            var (formattingMode, numberOfDigits, useEngFormat) = GetFormattingInfo(valueFormatter);
            _xAxisMinimumAttribute.UpdateFormatting(formattingMode, numberOfDigits, useEngFormat);
        }

        /// <summary>
        ///   Gets the formatting info for x-axis min /max attributes /
        ///   calculators.
        /// </summary>
        /// <param name="valueFormatter">The value formatter.</param>
        /// <returns>Tuple of formatting info.</returns>
        protected virtual (DoubleFormattingMode FormattingMode,
                           int NoOfDigits,
                           bool UseEngFormat)
        GetFormattingInfo(ValueFormatter valueFormatter)
        {
            // Ignores the formatter and returns fixed settings with the configured digit count;
            // subclasses may override this to derive formatting from the formatter.
            return (DoubleFormattingMode.UncoercedDecimalPlaces, _noOfDigits, false);
        }

        /// <summary>
        /// Registered for maximum changes: caps the minimum's range at the maximum's current value
        /// and keeps its lower bound. For example, setting the maximum to 50 limits the minimum to
        /// [existing minimum, 50].
        /// </summary>
        private void UpdateXAxisMinimumAttributeRange(IInstrumentViewModel instrumentViewModel)
        {
            var updateAction = new UpdateAction(() => 
            {
                _xAxisMinimumAttribute.UpdateRange(
                    _xAxisMinimumAttribute.Minimum,
                    _xAxisMaximumAttribute.CurrentValue,
                    _xAxisMinimumAttribute.Units);
            }, UpdateBehavior.InvalidatesMeasurement);

            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <summary>
        /// Registered for minimum changes: the maximum's lower bound becomes the minimum's current
        /// value, and its upper bound is kept.
        /// </summary>
        private void UpdateXAxisMaximumAttributeRange(IInstrumentViewModel instrumentViewModel)
        {
            var updateAction = new UpdateAction(() =>
            {
                _xAxisMaximumAttribute.UpdateRange(
                    _xAxisMinimumAttribute.CurrentValue,
                    _xAxisMaximumAttribute.Maximum,
                    _xAxisMaximumAttribute.Units);
            }, UpdateBehavior.InvalidatesMeasurement);

            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }
    }
}
