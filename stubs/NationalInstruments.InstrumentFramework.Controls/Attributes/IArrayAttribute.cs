// Stand-in for the host framework's array attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds an array.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public interface IArrayAttribute<T> : IAttribute
    {
        /// <summary>
        /// Gets or sets the array.
        /// </summary>
        T[] CurrentValue { get; set; }

        /// <summary>
        /// Returns a copy of the attribute.
        /// </summary>
        IArrayAttribute<T> Duplicate();
    }
}
