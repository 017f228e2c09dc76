// Stand-in for the host framework's double view-model attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a double attribute.
    /// </summary>
    public interface IDoubleViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets the value as text with units.
        /// </summary>
        string FormattedValueWithUnits { get; }

        /// <summary>
        /// Gets the smallest allowed value.
        /// </summary>
        double Minimum { get; }

        /// <summary>
        /// Gets the largest allowed value.
        /// </summary>
        double Maximum { get; }
    }
}
