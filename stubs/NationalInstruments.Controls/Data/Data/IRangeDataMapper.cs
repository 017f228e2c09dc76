// Stand-in for the host controls' untyped mapper over a range (scale mapper).
using NationalInstruments.DataInfrastructure;

namespace NationalInstruments.Controls.Data
{
    /// <summary>
    /// Maps the values of a range to relative positions.
    /// </summary>
    public interface IRangeDataMapper : IDataMapper
    {
        /// <summary>
        /// Gets or sets whether larger values map to smaller positions.
        /// </summary>
        bool IsInverted { get; set; }

        /// <summary>
        /// Gets or sets how the range follows the data.
        /// </summary>
        RangeAdjuster RangeAdjuster { get; set; }

        /// <summary>
        /// Returns the mapped range.
        /// </summary>
        IRange GetRange();
    }
}
