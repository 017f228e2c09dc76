// Stand-in for the host framework's run mode information of an instrument.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Tells the host whether a running instrument should stop.
    /// </summary>
    public interface IRunModeInformation
    {
        /// <summary>
        /// Gets a value indicating whether the instrument should stop after the current acquisition.
        /// </summary>
        bool ShouldStop { get; }
    }
}
