// Stand-in for the host framework's observer of device connection changes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Marks an object told about device connection changes.
    /// </summary>
    public interface IConnectionStatusChangeObserver
    {
    }
}
