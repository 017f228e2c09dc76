// Stand-in for the host's typed resource lookup on a WPF ResourceDictionary.
using System;
using System.Globalization;
using System.Windows;

namespace NationalInstruments
{
    /// <summary>
    /// Extension methods on resource dictionaries.
    /// </summary>
    public static class ResourceDictionaryExtensions
    {
        /// <summary>
        /// Returns the resource stored under <paramref name="key"/> as <typeparamref name="T"/>; a number of
        /// another numeric type is converted.
        /// </summary>
        public static T Get<T>(this ResourceDictionary dictionary, object key)
        {
            var value = dictionary[key];
            if (value is T typedValue)
            {
                return typedValue;
            }

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
