// Stand-in for the host's long-path-aware file helpers.
using System.IO;

namespace NationalInstruments.Core.IO
{
    /// <summary>
    /// File operations that accept paths of any length.
    /// </summary>
    public static class LongPathFile
    {
        /// <summary>
        /// Deletes a file.
        /// </summary>
        public static void Delete(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// Tells whether a file exists.
        /// </summary>
        public static bool Exists(string path)
        {
            return File.Exists(path);
        }
    }
}
