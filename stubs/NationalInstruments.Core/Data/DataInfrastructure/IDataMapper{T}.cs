// Stand-in for the host data infrastructure's typed data mapper.
using NationalInstruments.DataInfrastructure.Descriptors;

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// Maps values of type T to relative positions, where 0 and 1 are the ends of the mapping.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public interface IDataMapper<T> : IDataMapper
    {
        /// <summary>
        /// Gets the description of the value type.
        /// </summary>
        IDataTypeDescriptor<T> Descriptor { get; }

        /// <summary>
        /// Tells whether a value lies within the mapping.
        /// </summary>
        bool Contains(T value);

        /// <summary>
        /// Tells whether any of the data lies within the mapping.
        /// </summary>
        bool Overlaps(BufferCollection<T> data);

        /// <summary>
        /// Adjusts the mapping to the data, keeping the given margins.
        /// </summary>
        void AdjustRange(BufferCollection<T> data, double minimumMargin, double maximumMargin);

        /// <summary>
        /// Maps values to relative positions.
        /// </summary>
        Buffer<double> Map(Buffer<T> values);

        /// <summary>
        /// Maps a value to its relative position.
        /// </summary>
        double Map(T value);

        /// <summary>
        /// Maps relative positions back to values.
        /// </summary>
        Buffer<T> InverseMap(Buffer<double> relativeValues, Unit unit);

        /// <summary>
        /// Maps a relative position back to a value, if it can be.
        /// </summary>
        bool TryInverseMap(double relativeValue, out T value);
    }
}
