// Stand-in for the host's long-path-aware path helpers.
using System.IO;

namespace NationalInstruments.Core.IO
{
    /// <summary>
    /// Path operations that accept paths of any length.
    /// </summary>
    public static class LongPath
    {
        /// <summary>
        /// Joins two path parts.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// Returns the directory part of a path.
        /// </summary>
        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Returns the file name and extension of a path.
        /// </summary>
        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// Returns the absolute form of a path.
        /// </summary>
        public static string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Returns the characters not allowed in file names.
        /// </summary>
        public static char[] GetInvalidFileNameChars()
        {
            return Path.GetInvalidFileNameChars();
        }

        /// <summary>
        /// Returns the root of a path.
        /// </summary>
        public static string GetPathRoot(string path)
        {
            return Path.GetPathRoot(path);
        }

        /// <summary>
        /// Returns a random name usable as a file name.
        /// </summary>
        public static string GetRandomFileName()
        {
            return Path.GetRandomFileName();
        }

        /// <summary>
        /// Returns the folder for temporary files.
        /// </summary>
        public static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Tells whether a path has a root.
        /// </summary>
        public static bool IsPathRooted(string path)
        {
            return Path.IsPathRooted(path);
        }
    }
}
