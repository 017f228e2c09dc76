// Stand-in for the host framework's array view-model attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an array attribute.
    /// </summary>
    public interface IArrayViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets each element as text with units, one string per element.
        /// </summary>
        string[] FormattedValueWithUnits { get; }
    }
}
