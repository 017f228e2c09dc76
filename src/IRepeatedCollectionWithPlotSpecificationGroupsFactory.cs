namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Creates repeated attribute collections that hold plot specification groups.
    /// </summary>
    public interface IRepeatedCollectionWithPlotSpecificationGroupsFactory
    {
        /// <summary>
        /// The collection returned holds plot specification groups.
        /// </summary>
        IRepeatedAttributesCollection CreateRepeatedCollectionWithPlotSpecificationGroups();
    }
}
