// Stand-in for the host's preference store: named values kept for the life of the process.
using System.Collections.Concurrent;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Reads and writes named preferences. A preference that was never set reads as the given default.
    /// </summary>
    public static class PreferencesHelper
    {
        private static readonly ConcurrentDictionary<string, object> _preferences = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Returns the stored value of the preference, or <paramref name="defaultValue"/> when none of type
        /// <typeparamref name="T"/> is stored.
        /// </summary>
        /// <param name="category">The preference group; null for the common group.</param>
        /// <param name="name">The preference name.</param>
        /// <param name="defaultValue">The value to return when the preference is not set.</param>
        public static T GetPreference<T>(string category, string name, T defaultValue)
        {
            return _preferences.TryGetValue(MakeKey(category, name), out var value) && value is T typedValue
                ? typedValue
                : defaultValue;
        }

        /// <summary>
        /// Stores <paramref name="value"/> as the preference's value.
        /// </summary>
        /// <param name="category">The preference group; null for the common group.</param>
        /// <param name="name">The preference name.</param>
        /// <param name="value">The value to store.</param>
        public static void SetPreference<T>(string category, string name, T value)
        {
            _preferences[MakeKey(category, name)] = value;
        }

        private static string MakeKey(string category, string name)
        {
            return (category ?? string.Empty) + "/" + name;
        }
    }
}
