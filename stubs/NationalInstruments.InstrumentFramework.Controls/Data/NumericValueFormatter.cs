// Stand-in for the host framework's base of numeric value formatters with units.
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A formatter of numeric values that carries their units.
    /// </summary>
    public abstract class NumericValueFormatter : GeneralValueFormatter, INumericValueFormatter, IConfigurationExchange
    {
        /// <summary>
        /// Creates a formatter with a format string and units.
        /// </summary>
        protected NumericValueFormatter(string format, IUnits units)
            : base(format)
        {
            this.Units = units;
        }

        /// <summary>
        /// Gets or sets the units of the values.
        /// </summary>
        public IUnits Units { get; set; }

        /// <summary>
        /// Gets this formatter.
        /// </summary>
        public ValueFormatter ConcreteFormatter => this;

        /// <summary>
        /// Copies the settings of another formatter of the same kind into this one.
        /// </summary>
        public abstract void DeepCopy(INumericValueFormatter other);

        /// <summary>
        /// Formats a value followed by its units.
        /// </summary>
        public abstract string FormatValueWithUnit<TValue>(TValue value, ValuePresenterArgs args);

        /// <summary>
        /// Converts a value into the units of the formatter.
        /// </summary>
        public abstract double UpdateUnit(double value);

        /// <summary>
        /// Writes the formatter settings into the configuration, or reads them from it.
        /// </summary>
        public abstract void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        /// <summary>
        /// Returns an independent copy of this formatter.
        /// </summary>
        INumericValueFormatter INumericValueFormatter.Duplicate()
        {
            return this.ExplicitDuplicate();
        }

        /// <summary>
        /// Returns an independent copy of this formatter.
        /// </summary>
        protected abstract INumericValueFormatter ExplicitDuplicate();
    }
}
