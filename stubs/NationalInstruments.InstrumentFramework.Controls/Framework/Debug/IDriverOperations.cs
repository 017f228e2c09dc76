// Stand-in for the host framework's driver operations used while debugging a session.
namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>
    /// Driver operations used when controlling a debugged session.
    /// </summary>
    public interface IDriverOperations
    {
        /// <summary>
        /// Aborts the running acquisition.
        /// </summary>
        void Abort();
    }
}
