// Stand-in for the host framework's base of numeric attributes with a range and units.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a number with a minimum, a maximum, units and a value formatter.
    /// </summary>
    /// <typeparam name="T">The numeric type.</typeparam>
    public abstract class NumericAttribute<T> : Attribute<T>
        where T : struct, IComparable<T>
    {
        private IUnits units;

        /// <summary>
        /// Creates a numeric attribute; its units are those of the formatter.
        /// </summary>
        protected NumericAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, T minimum, T maximum, T value, T interval, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.ValueFormatter = valueFormatter;
            this.units = valueFormatter?.Units;
        }

        /// <summary>
        /// Gets the smallest allowed value.
        /// </summary>
        public T Minimum { get; private set; }

        /// <summary>
        /// Gets the largest allowed value.
        /// </summary>
        public T Maximum { get; private set; }

        /// <summary>
        /// Gets the formatter of the value.
        /// </summary>
        public INumericValueFormatter ValueFormatter { get; }

        /// <summary>
        /// Gets or sets the units; a change marks the attribute dirty.
        /// </summary>
        public IUnits Units
        {
            get => this.units;
            set
            {
                this.units = value;
                this.MarkDirty();
            }
        }

        /// <summary>
        /// Changes the range and units.
        /// </summary>
        public void UpdateRange(T minimum, T maximum, IUnits units)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Units = units;
        }

        /// <summary>
        /// Changes the range and units, then the value.
        /// </summary>
        public void UpdateRangeAndValue(T value, T minimum, T maximum, IUnits units)
        {
            this.UpdateRange(minimum, maximum, units);
            this.CurrentValue = value;
        }

        /// <summary>
        /// Changes the range without marking the attribute dirty.
        /// </summary>
        protected void SetRange(T minimum, T maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }
    }
}
