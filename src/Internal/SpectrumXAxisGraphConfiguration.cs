using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Range = NationalInstruments.Controls.Range;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using Newtonsoft.Json.Linq;
using static NationalInstruments.EnumerableHelper;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Frequency X axis that can show values as absolute or relative to a reference, depending on
    /// XAxisTypeAttribute.
    /// </summary>
    internal sealed class SpectrumXAxisGraphConfiguration : DoubleXAxisGraphConfiguration, ISpectrumXAxisGraphBehavior
    {
        /// <summary>
        /// This value is used as the decimal place where you have the length to fit as
        /// -123.45678 U for relative frequency type.
        /// </summary>
        private const int LengthForRelativeFrequencyType = 4;

        /// <summary>
        /// Display length for absolute frequencies, wider than the relative one because absolute
        /// values carry more digits.
        /// </summary>
        private const int LengthForAbsoluteFrequencyType = 9;

        public SpectrumXAxisGraphConfiguration(FrequencyAxisTypeEnum axisType, Units unit, int noOfDigits) : base(unit, noOfDigits)
        {
            XAxisTypeAttribute = GraphConfigurationAttributeFactory.CreateEnumAttribute(axisType, unit);
        }

        public IEnumAttribute<FrequencyAxisTypeEnum> XAxisTypeAttribute { get; }

        public IViewModelAttribute CreateXAxisFreqTypeAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel)
        {
            return XAxisTypeAttribute.CreateEnumViewModelAttribute(instrumentViewModel.Instrument, null, Strings.FreqAxisType, EnumControlType.RadioButtons);
        }

        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Union also drops duplicates, so the axis type attribute appears once even if the
            // base list already has it.
            return base.CollectSynchronizedAttributes().Union(XAxisTypeAttribute.ToEnumerable());
        }

        public override void ResetValuesToDefault()
        {
            base.ResetValuesToDefault();
            XAxisTypeAttribute.ResetValueToDefault();
        }

        public override void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            // The cast requires the spectrum lexicon type; any other lexicon throws before
            // anything is exchanged.
            var spectrumLexicon = (ConfigurationLexicon)lexicon;
            base.ExchangeConfiguration(lexicon, container, export);
            lexicon.ExchangeConfiguration(container, spectrumLexicon.FrequencyAxisType, XAxisTypeAttribute, export);
        }

        public override void UpdateXAxisRange(ValueFormatter valueFormatter)
        {
            var xAxisMin = Min;
            var xAxisMax = Max;

            // Min and Max hold relative values in relative mode; they are converted back to
            // absolute because the plotted range is absolute.
            if (XAxisTypeAttribute.CurrentValue == FrequencyAxisTypeEnum.Relative)
            {
                // If the formatter cannot convert, the relative values are used unchanged.
                if (valueFormatter is IRelativeFrequencyValueFormatter relValueFormatter)
                {
                    xAxisMin = relValueFormatter.ConvertRelativeFreqToAbsoluteFreq(xAxisMin);
                    xAxisMax = relValueFormatter.ConvertRelativeFreqToAbsoluteFreq(xAxisMax);
                }
            }

            // The result of TryCreate is ignored, so a failed creation still assigns whatever
            // newRange holds.
            Range.TryCreate(xAxisMin, xAxisMax, out Range<double> newRange);
            XAxisRange = newRange;
        }

        protected override void UpdateXAxisMaxAttributeRangeAndValue(
            ValueFormatter valueFormatter,
            Range<double> xAxisRange)
        {
            // Absolute plot limits are turned into relative values before the min and max editors
            // are bounded, the reverse of UpdateXAxisRange.
            var range = GetRangeBasedOnFrequencyAxisType(valueFormatter, xAxisRange);
            base.UpdateXAxisMaxAttributeRangeAndValue(valueFormatter, range);
        }

        protected override void UpdateXAxisMinAttributeRangeAndValue(
            ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            var range = GetRangeBasedOnFrequencyAxisType(valueFormatter, xAxisRange);
            base.UpdateXAxisMinAttributeRangeAndValue(valueFormatter, range);
        }

        /// <summary>
        /// This function returns a tuple based on freq axis type.
        /// </summary>
        /// <remarks>
        /// The values returned by the function is designed in such a way that
        /// It tells the AttributeVM how to display the values
        /// The below example explains how the Relative Frequency type is handled
        /// Length Parameter: Sets the maximum allowed length of the value at a given time with the format -XXX.XXXU.
        /// This is to ensure the widths of the numeric edit remains the same during startup as well as during sweep.
        /// </remarks>
        /// <param name="valueFormatter">Value formatter based on the Auto Scale Units</param>
        /// <returns>Tuple containing the formatting mode, the length to fit the UI element, and whether or not to match the length.</returns>
        protected override (DoubleFormattingMode, int, bool) GetFormattingInfo(ValueFormatter valueFormatter)
        {
            // The length is in characters, so the numeric edit width stays the same at startup and
            // during a sweep.
            var lengthToFit = XAxisTypeAttribute.CurrentValue == FrequencyAxisTypeEnum.Relative ?
                LengthForRelativeFrequencyType : LengthForAbsoluteFrequencyType;
            // Always uses significant digits, and the length is never matched exactly.
            return (DoubleFormattingMode.SignificantDigits, lengthToFit, false);
        }

        private Range<double> GetRangeBasedOnFrequencyAxisType(ValueFormatter valueFormatter, Range<double> xAxisRange)
        {
            // Conversion happens only when both relative mode is set and the formatter supports
            // it; otherwise the absolute range is returned.
            if (XAxisTypeAttribute.CurrentValue == FrequencyAxisTypeEnum.Relative
                && valueFormatter is IRelativeFrequencyValueFormatter relativeValueFormatter)
            {
                var min = relativeValueFormatter.ConvertAbsoluteFreqToRelativeFreq(xAxisRange.Minimum);
                var max = relativeValueFormatter.ConvertAbsoluteFreqToRelativeFreq(xAxisRange.Maximum);

                return new Range<double>(min, max);
            }

            return xAxisRange;
        }
    }
}
