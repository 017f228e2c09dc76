// Stand-in for the host data infrastructure's untyped data mapper.
using System;

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// Maps data values to relative positions.
    /// </summary>
    public interface IDataMapper
    {
        /// <summary>
        /// Raised when the mapping changes.
        /// </summary>
        event EventHandler<DataMapperChangedEventArgs> DataMapperChanged;

        /// <summary>
        /// Gets the type of the mapped values.
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// Pans and zooms the mapping.
        /// </summary>
        void Transform(double panFactor, double zoomFactor);

        /// <summary>
        /// Restores a saved mapping state.
        /// </summary>
        void Restore(object restoreState);
    }
}
