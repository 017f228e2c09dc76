// Stand-in for the host data infrastructure's range mapper calculator.
namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// Computes the mapping of a range data mapper.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public interface IRangeDataMapperCalculator<T>
    {
    }
}
