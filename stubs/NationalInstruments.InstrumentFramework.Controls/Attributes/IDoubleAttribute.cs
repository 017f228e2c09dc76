// Stand-in for the host framework's double attribute interface.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a double within a range, with units.
    /// </summary>
    public interface IDoubleAttribute : IAttribute, IDoubleViewModelAttributeFactory
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        double CurrentValue { get; set; }

        /// <summary>
        /// Gets the smallest allowed value.
        /// </summary>
        double Minimum { get; }

        /// <summary>
        /// Gets the largest allowed value.
        /// </summary>
        double Maximum { get; }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        IUnits Units { get; set; }

        /// <summary>
        /// Converts the value, minimum and maximum from one unit to another with the given converter.
        /// </summary>
        void ConvertUnits(Units fromUnits, Units toUnits, Func<Units, Units, double, double> converter);

        /// <summary>
        /// Creates a read-only double view-model attribute.
        /// </summary>
        IDoubleViewModelAttribute CreateReadOnlyDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name);

        /// <summary>
        /// Makes the attribute read-only.
        /// </summary>
        void MarkReadOnly();

        /// <summary>
        /// Changes how the value is formatted.
        /// </summary>
        void UpdateFormatting(DoubleFormattingMode formattingMode, int numberOfDigits, bool useEngineeringFormat);

        /// <summary>
        /// Changes the range and units.
        /// </summary>
        void UpdateRange(double minimum, double maximum, IUnits units);

        /// <summary>
        /// Changes the value, range and units.
        /// </summary>
        void UpdateRangeAndValue(double value, double minimum, double maximum, IUnits units);
    }
}
