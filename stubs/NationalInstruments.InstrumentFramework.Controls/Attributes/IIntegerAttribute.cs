// Stand-in for the host framework's integer attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds an integer within a range, with units.
    /// </summary>
    public interface IIntegerAttribute : IAttribute
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        long CurrentValue { get; set; }

        /// <summary>
        /// Gets the smallest allowed value.
        /// </summary>
        long Minimum { get; }

        /// <summary>
        /// Gets the largest allowed value.
        /// </summary>
        long Maximum { get; }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        IUnits Units { get; set; }

        /// <summary>
        /// Changes the range and units.
        /// </summary>
        void UpdateRange(long minimum, long maximum, IUnits units);

        /// <summary>
        /// Changes the value, range and units.
        /// </summary>
        void UpdateRangeAndValue(long value, long minimum, long maximum, IUnits units);

        /// <summary>
        /// Creates an integer view-model attribute.
        /// </summary>
        IIntegerViewModelAttribute CreateIntegerViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name);
    }
}
