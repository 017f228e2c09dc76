// Stand-in for the host graph's choice of plots a cursor may follow.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The plots, by index, that a cursor may follow.
    /// </summary>
    public sealed class PlotsToSearch
    {
        private PlotsToSearch(IReadOnlyList<int> includedPlotIndices)
        {
            this.IncludedPlotIndices = includedPlotIndices;
        }

        /// <summary>
        /// Gets the indices of the plots included.
        /// </summary>
        public IReadOnlyList<int> IncludedPlotIndices { get; }

        /// <summary>
        /// Creates a choice that includes only the plots at the given indices.
        /// </summary>
        public static PlotsToSearch CreateInclude(IEnumerable<int> plotIndices)
        {
            return new PlotsToSearch(plotIndices.ToArray());
        }
    }
}
