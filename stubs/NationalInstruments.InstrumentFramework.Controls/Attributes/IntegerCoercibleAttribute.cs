// Stand-in for the host framework's integer attribute that coerces values into its range.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An integer attribute that stores values outside its range as the nearest bound.
    /// </summary>
    public class IntegerCoercibleAttribute : IntegerAttribute
    {
        /// <summary>
        /// Creates a coercible integer attribute.
        /// </summary>
        public IntegerCoercibleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, long minimum, long maximum, long value, long interval, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter, availableInMonitorMode)
        {
        }

        /// <summary>
        /// Returns the value coerced into the range.
        /// </summary>
        protected override long CoerceValue(long value)
        {
            if (value < this.Minimum)
            {
                return this.Minimum;
            }

            return value > this.Maximum ? this.Maximum : value;
        }
    }
}
