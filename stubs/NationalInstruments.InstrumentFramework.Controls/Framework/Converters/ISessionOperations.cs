// Stand-in for the host framework's driver session operations.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Session handling offered by a driver utility.
    /// </summary>
    public interface ISessionOperations
    {
    }
}
