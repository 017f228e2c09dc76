// Stand-in for the host framework's driver-side debug state operations.
namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>
    /// Debug state handling offered by a driver.
    /// </summary>
    public interface IDebugStateOperations
    {
    }
}
