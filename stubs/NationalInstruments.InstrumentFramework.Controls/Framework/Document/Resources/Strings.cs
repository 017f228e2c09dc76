// Stand-in for the host framework's document string resources.
namespace NationalInstruments.InstrumentFramework.Document.Resources
{
    /// <summary>
    /// Strings of the instrument documents.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Gets the name of the soft front panel file type.
        /// </summary>
        public static string FileExtensionName => "Soft Front Panel File";
    }
}
