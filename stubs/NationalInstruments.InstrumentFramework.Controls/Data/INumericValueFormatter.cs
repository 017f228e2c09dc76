// Stand-in for the host framework's formatter of numeric attribute values with units.
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Formats the values of a numeric attribute, with the attribute's units.
    /// </summary>
    public interface INumericValueFormatter
    {
        /// <summary>
        /// Gets the units of the values.
        /// </summary>
        IUnits Units { get; }

        /// <summary>
        /// Gets the value formatter that controls use to show and parse the values.
        /// </summary>
        ValueFormatter ConcreteFormatter { get; }

        /// <summary>
        /// Copies the settings of another formatter of the same kind into this one.
        /// </summary>
        void DeepCopy(INumericValueFormatter other);

        /// <summary>
        /// Returns an independent copy of this formatter.
        /// </summary>
        INumericValueFormatter Duplicate();

        /// <summary>
        /// Formats a value followed by its units.
        /// </summary>
        string FormatValueWithUnit<TValue>(TValue value, ValuePresenterArgs args);

        /// <summary>
        /// Converts a value into the units of the formatter.
        /// </summary>
        double UpdateUnit(double value);
    }
}
