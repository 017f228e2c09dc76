// Stand-in for the host framework's observer of sessions opened by other processes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Marks an object told about sessions opened by other processes.
    /// </summary>
    public interface IExternalSessionStatusObserver
    {
    }
}
