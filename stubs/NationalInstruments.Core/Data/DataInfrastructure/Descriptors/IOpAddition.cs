// Stand-in for the host data infrastructure's addition of an offset to a value.
namespace NationalInstruments.DataInfrastructure.Descriptors
{
    /// <summary>
    /// Adds an offset to a value.
    /// </summary>
    /// <typeparam name="TData">The value type.</typeparam>
    /// <typeparam name="TOffset">The offset type.</typeparam>
    public interface IOpAddition<TData, TOffset>
    {
        /// <summary>
        /// Returns value + offset.
        /// </summary>
        TData Add(TData value, TOffset offset);
    }
}
