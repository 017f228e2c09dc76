/*
 * A spectrum power graph configuration that takes all its behavior from
 * BasePowerGraphConfiguration, given the default range, reference level result, unit and X-axis
 * configuration.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class SpectrumPowerGraphConfiguration<T> : BasePowerGraphConfiguration, ISpectrumPowerGraphConfiguration
    {
        public SpectrumPowerGraphConfiguration(
            double defaultRange,
            IDoubleAttribute referenceLevelResultAttribute,
            FrequencyAxisTypeEnum axisType,
            Units unit,
            IXAxisGraphConfiguration xAxisGraphConfiguration)
            : base(defaultRange, referenceLevelResultAttribute, unit, xAxisGraphConfiguration)
        {
        }
    }
}
