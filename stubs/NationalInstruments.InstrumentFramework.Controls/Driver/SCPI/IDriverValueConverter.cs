// Stand-in for the host's converter between a value and its driver representation.
namespace NationalInstruments.SCPI
{
    /// <summary>
    /// Converts between a value and the value the driver uses for it.
    /// </summary>
    /// <typeparam name="TValue">The value type.</typeparam>
    /// <typeparam name="TDriverValue">The driver's value type.</typeparam>
    public interface IDriverValueConverter<TValue, TDriverValue>
    {
        /// <summary>
        /// Returns the value that <paramref name="driverValue"/> stands for.
        /// </summary>
        TValue ConvertValueFromDriver(TDriverValue driverValue);
    }
}
