// Stand-in for the host framework's pin map service.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The pin map the instrument works with, if any.
    /// </summary>
    public interface IPinMapService
    {
        /// <summary>
        /// Gets a value indicating whether a pin map is loaded.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Gets the path of the loaded pin map file.
        /// </summary>
        string FullFilePath { get; }
    }
}
