// Stand-in for the host's string helpers: RemoveAllWhiteSpace.
using System.Linq;

namespace NationalInstruments
{
    /// <summary>
    /// Extension methods on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Returns the text with every white-space character removed.
        /// </summary>
        public static string RemoveAllWhiteSpace(this string text)
        {
            return new string(text.Where(character => !char.IsWhiteSpace(character)).ToArray());
        }
    }
}
