using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A factory for creating a plot specification group
    /// </summary>
    public static class PlotSpecificationGroupFactory
    {
        /// <summary>
        ///     Creates a plot specification group
        /// </summary>
        /// <param name="plotDataAttributes">
        ///     List of <see cref="IDriverAttribute" /> that represent the plot's data. This might include
        ///     plot array data, or scalar measurement data.
        /// </param>
        /// <param name="repeatedAttributesCollections">
        ///     List of <see cref="IRepeatedAttributesCollection" /> that are the
        ///     child tier within this plot tier.
        /// </param>
        /// <param name="plotLabelStrategy">
        ///     The plot label strategy is used to specify how labels should be applied to plots within this plot
        ///     tier.
        /// </param>
        /// <returns>
        ///     A plot group associated with a <see cref="IRepeatedAttributesCollection" /> iteration; <see cref="IPlotSpecification" />
        ///     and its associated <seealso cref="PlotLabelStrategy" />
        /// </returns>
        public static IPlotSpecificationGroup CreatePlotSpecificationGroup(IEnumerable<IDriverAttribute> plotDataAttributes, IEnumerable<IRepeatedAttributesCollection> repeatedAttributesCollections, IPlotLabelStrategy plotLabelStrategy)
        {
            // Every data attribute gets its own PlotSpecification, and all of them share the same
            // label strategy; ToList runs the projection once, here, instead of on each later
            // enumeration.
            return new PlotSpecificationGroup(plotDataAttributes.Select(x => new PlotSpecification(x, plotLabelStrategy)).ToList<IPlotSpecification>(), repeatedAttributesCollections);
        }

        /// <summary>
        ///     Delegate for creating a plot group
        /// </summary>
        public delegate IPlotSpecificationGroup CreatePlotSpecificationGroupDelegate(IRepeatedAttributesCollection parent, int index);
    }
}
