// Stand-in for the host control library's input to a range adjuster.
using System.Collections.Generic;
using NationalInstruments.Controls.Data;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The data and mapper a range adjuster works on.
    /// </summary>
    /// <typeparam name="TData">The value type of the axis.</typeparam>
    public class RangeAdjusterArgs<TData>
    {
        /// <summary>
        /// Creates the arguments for the data shown against the mapper.
        /// </summary>
        public RangeAdjusterArgs(IEnumerable<IEnumerable<TData>> data, IRangeDataMapper<TData> mapper)
        {
            this.Data = data;
            this.Mapper = mapper;
        }

        /// <summary>
        /// Gets the data, one sequence of values per plot.
        /// </summary>
        public IEnumerable<IEnumerable<TData>> Data { get; }

        /// <summary>
        /// Gets the mapper of the axis.
        /// </summary>
        public IRangeDataMapper<TData> Mapper { get; }
    }
}
