// Stand-in for the host framework's parsers of single data items read from text.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    using System.Globalization;

    /// <summary>
    /// Parses one data item from text.
    /// </summary>
    public static class DataItemParserUtility
    {
        /// <summary>
        /// Parses a double written in the current culture; surrounding blanks are ignored.
        /// </summary>
        public static bool TryParseDoubleDataItem(string text, out double value)
        {
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
