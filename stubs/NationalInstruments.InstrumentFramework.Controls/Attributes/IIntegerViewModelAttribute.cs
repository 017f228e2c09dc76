// Stand-in for the host framework's integer view-model attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an integer attribute.
    /// </summary>
    public interface IIntegerViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets the value as text with units.
        /// </summary>
        string FormattedValueWithUnits { get; }
    }
}
