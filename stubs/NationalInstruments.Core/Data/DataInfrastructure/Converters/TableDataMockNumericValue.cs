// Stand-in for the host's detached copy of a numeric table cell value.
namespace NationalInstruments.DataInfrastructure.Converters
{
    /// <summary>
    /// A copy of a numeric cell value that can be changed without touching the original.
    /// </summary>
    public sealed class TableDataMockNumericValue : ITableDataNumericValue
    {
        /// <summary>
        /// Copies the value and default of another numeric cell value.
        /// </summary>
        public TableDataMockNumericValue(ITableDataNumericValue value)
        {
            this.TableDataNumericValue = value.TableDataNumericValue;
            this.TableDataNumericDefaultValue = value.TableDataNumericDefaultValue;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double TableDataNumericValue { get; set; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        public double TableDataNumericDefaultValue { get; }
    }
}
