/*
 * An SI formatter for frequencies that picks its decimal places from the size of each value.
 * Values with a magnitude below 1, NaN and infinities get none; larger values get the metric
 * exponent from MetricUnitsUtility. Copying carries only the units.
 */
using System;
using System.Windows;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class FrequencyValueFormatter : SIValueFormatter
    {
        public FrequencyValueFormatter(IUnits unit) : base(unit)
        {
        }

        public override void DeepCopy(INumericValueFormatter other)
        {
            // Any formatter type is accepted, and only its units are copied.
            Units.DeepCopy(other.Units);
        }

        public FrequencyValueFormatter Duplicate()
        {
            return new FrequencyValueFormatter(Units.Duplicate());
        }

        protected override INumericValueFormatter ExplicitDuplicate()
        {
            return Duplicate();
        }

        protected override Freezable CreateInstanceCore()
        {
            return new FrequencyValueFormatter(Units.Duplicate());
        }

        protected override int GetDesiredNumberOfDecimalPlacesInSIValue(double value)
        {
            // Negative and positive values get the same precision: -2500 is handled as 2500.
            value = Math.Abs(value);

            // If the value is small enough, infinite, or NaN, don't display any decimal places
            if (double.IsNaN(value) || double.IsInfinity(value) || value < 1)
            {
                return 0;
            }

            return MetricUnitsUtility.GetMetricExponent(value);
        }
    }
}
