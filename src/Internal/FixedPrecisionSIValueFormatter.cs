/*
 * An SI value formatter that always shows the same number of decimal places, fixed when it is
 * built. Deep copy, Duplicate and the Freezable factory all carry that count along with a
 * duplicate or copy of the units.
 */
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class FixedPrecisionSIValueFormatter : SIValueFormatter
    {
        int _numberOfDecimalPlacesInSIValue;

        public FixedPrecisionSIValueFormatter(IUnits unit, int numberOfDecimalPlacesInSIValue) : base(unit)
        {
            _numberOfDecimalPlacesInSIValue = numberOfDecimalPlacesInSIValue;
        }

        public override void DeepCopy(INumericValueFormatter other)
        {
            // This cast throws InvalidCastException if other is any other formatter type.
            FixedPrecisionSIValueFormatter otherFormatter = (FixedPrecisionSIValueFormatter)other;

            // Copy over the locally-scoped variables
            _numberOfDecimalPlacesInSIValue = otherFormatter._numberOfDecimalPlacesInSIValue;

            // Copy over the variables from the parent class
            Units.DeepCopy(otherFormatter.Units);
        }

        public FixedPrecisionSIValueFormatter Duplicate()
        {
            return new FixedPrecisionSIValueFormatter(Units.Duplicate(), _numberOfDecimalPlacesInSIValue);
        }

        protected override INumericValueFormatter ExplicitDuplicate()
        {
            return Duplicate();
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning goes through this factory, so clones keep the same decimal count.
            return new FixedPrecisionSIValueFormatter(Units.Duplicate(), _numberOfDecimalPlacesInSIValue);
        }

        protected override int GetDesiredNumberOfDecimalPlacesInSIValue(double value)
        {
            // The value is ignored; every number gets the same precision.
            return _numberOfDecimalPlacesInSIValue;
        }
    }
}
