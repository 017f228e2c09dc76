// Stand-in for the host's numeric table cell value.
namespace NationalInstruments.DataInfrastructure.Converters
{
    /// <summary>
    /// A numeric value shown in a table cell, with its default.
    /// </summary>
    public interface ITableDataNumericValue
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        double TableDataNumericValue { get; set; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        double TableDataNumericDefaultValue { get; }
    }
}
