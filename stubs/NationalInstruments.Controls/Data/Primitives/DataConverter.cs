// Stand-in for the host controls' value conversion helper.
using System;
using System.Globalization;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Converts values between types.
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// Converts a value to the type T.
        /// </summary>
        public static T Convert<T>(object value)
        {
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
