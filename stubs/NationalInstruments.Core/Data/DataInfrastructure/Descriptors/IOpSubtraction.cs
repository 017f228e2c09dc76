// Stand-in for the host data infrastructure's subtraction of an offset from a value.
namespace NationalInstruments.DataInfrastructure.Descriptors
{
    /// <summary>
    /// Subtracts an offset from a value.
    /// </summary>
    /// <typeparam name="TData">The value type.</typeparam>
    /// <typeparam name="TOffset">The offset type.</typeparam>
    public interface IOpSubtraction<TData, TOffset>
    {
        /// <summary>
        /// Returns value - offset.
        /// </summary>
        TData Subtract(TData value, TOffset offset);
    }
}
