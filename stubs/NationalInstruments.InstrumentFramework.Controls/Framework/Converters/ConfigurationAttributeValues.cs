// Stand-in for the host framework's well-known configuration strings.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Configuration strings with a fixed meaning.
    /// </summary>
    public static class ConfigurationAttributeValues
    {
        /// <summary>
        /// The empty configuration: every attribute keeps its default.
        /// </summary>
        public const string Default = "";
    }
}
