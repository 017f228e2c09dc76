// Stand-in for the host controls' typed mapper over a range (scale mapper).
using NationalInstruments.DataInfrastructure;

namespace NationalInstruments.Controls.Data
{
    /// <summary>
    /// Maps the values of a range of T to relative positions.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public interface IRangeDataMapper<T> : IDataMapper<T>, IRangeDataMapper
    {
        /// <summary>
        /// Gets or sets the mapped range.
        /// </summary>
        Range<T> Range { get; set; }

        /// <summary>
        /// Tells whether the mapper can take the range as it is.
        /// </summary>
        bool CanAcceptRange(Range<T> range);

        /// <summary>
        /// Returns the nearest range the mapper can take.
        /// </summary>
        Range<T> CoerceRange(Range<T> range);

        /// <summary>
        /// Returns the calculator of the mapping.
        /// </summary>
        IRangeDataMapperCalculator<T> GetMapperCalculator();
    }
}
