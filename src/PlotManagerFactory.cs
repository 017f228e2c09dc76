using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     A factory for creating a plot manager, for managing multiple tiers of plot specification groups
    /// </summary>
    public static class PlotManagerFactory
    {
        /// <summary>
        /// Only the top-tier factory is passed in; deeper tiers come from the plot specification
        /// groups that the factory builds.
        /// </summary>
        public static IPlotManager CreatePlotManager(IRepeatedCollectionWithPlotSpecificationGroupsFactory repeatedCollectionFactory)
        {
            return new PlotManager(repeatedCollectionFactory);
        }
    }
}
