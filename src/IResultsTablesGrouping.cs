using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A results entry that also holds nested measurement results, so groupings can be nested
    /// inside one another.
    /// </summary>
    public interface IResultsTablesGrouping : IResult
    {
        /// <summary>
        /// Chooses the data grid used to show array results.
        /// </summary>
        bool UsePerformantDataGridForArrayResults { get; }

        /// <summary>
        /// Holds the child results of this grouping.
        /// </summary>
        IMeasurementResults MeasurementResults { get; }

        /// <summary>
        /// Creates the scalar results view-model attributes.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        IReadOnlyDictionary<string, IEnumerable<IGroupViewModelAttribute>> CreateScalarResultsViewModelAttributes(IInstrument instrument);

        /// <summary>
        /// Creates the repeated results view-model attributes.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="indexAttributes">The development index attributes.</param>
        IEnumerable<IGroupViewModelAttribute> CreateRepeatedResultsViewModelAttributes(IInstrument instrument, IEnumerable<IEnumAttribute<int>> indexAttributes);

        /// <summary>
        /// Creates the array results view-model attributes.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        IReadOnlyDictionary<string, IEnumerable<IArrayViewModelAttribute>> CreateArrayResultsViewModelAttributes(IInstrument instrument);

        /// <summary>
        /// Collect the attributes used to determine results availability.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IAttribute> CollectAttributesDeterminingResultsAvailabilty();
    }
}
