// Stand-in for the host data infrastructure's numeric constants of a type.
namespace NationalInstruments.DataInfrastructure.Descriptors
{
    /// <summary>
    /// Supplies numeric constants of a type.
    /// </summary>
    /// <typeparam name="T">The numeric type.</typeparam>
    public interface IOpNumeric<T>
    {
        /// <summary>
        /// Gets the value one.
        /// </summary>
        T One { get; }
    }
}
