// Stand-in for the host framework's acquisition data source choices.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Where acquired data comes from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// From the device.
        /// </summary>
        Device,

        /// <summary>
        /// From a file.
        /// </summary>
        File,
    }
}
