// Stand-in for the host framework's driver operations contract, which the driver layer implements.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Operations a driver offers to the instrument framework.
    /// </summary>
    public interface IDriverOperations
    {
        /// <summary>
        /// Exports the driver configuration to the file, or returns it when the path is empty.
        /// </summary>
        void ExportConfiguration(string configurationFilePath, out string configurationString, out string configurationFormatString);

        /// <summary>
        /// Loads a configuration that <see cref="ExportConfiguration"/> wrote to the file into the session; gives back
        /// the settings of the front end only that it holds.
        /// </summary>
        int ImportConfigurationFile(string filePath, out string sfpOnlyAttributesString);
    }
}
