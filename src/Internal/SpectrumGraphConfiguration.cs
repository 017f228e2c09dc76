
/*
 * Holds the Y-axis and auto-scale settings for a spectrum graph, built on
 * DefaultGraphConfiguration with auto-scale support switched on and its starting state set by the
 * caller. It also exposes a Y-axis range attribute that reports the span between the YAxisRange
 * maximum and minimum.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class SpectrumGraphConfiguration : DefaultGraphConfiguration, IPowerGraphConfiguration
    {
        private const double DefaultYAxisRange = 120.0;

        public SpectrumGraphConfiguration(
            double minValue,
            double maxValue,
            FrequencyAxisTypeEnum axisType,
            Units unit,
            bool defaultAutoScaleValue,
            IXAxisGraphConfiguration xAxisGraphConfiguration)
            : base(minValue, maxValue, unit, isAutoScaleSupported: true, defaultAutoScaleValue: defaultAutoScaleValue, xAxisGraphConfiguration)
        {
            YAxisRangeAttribute = GraphConfigurationAttributeFactory.CreateNumericAttribute(DefaultYAxisRange, unit, 0.0, double.MaxValue, 3);
        }

        public IDoubleAttribute YAxisRangeAttribute
        {
            // Each read builds a new attribute from the current YAxisRange; for example, a range
            // of -100 to 20 gives 120, with three digits.
            get => GraphConfigurationAttributeFactory.CreateNumericAttribute(
                YAxisRange.Maximum - YAxisRange.Minimum,
                Units.DecibelMilliwattsWithReferenceLevel,
                double.MinValue,
                double.MaxValue,
                3);
            private set { }
        }

        public void UpdatePowerUnits(string targetUnits)
        {
        }
    }
}
