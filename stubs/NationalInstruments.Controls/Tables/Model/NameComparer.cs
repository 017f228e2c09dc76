// Stand-in for the host table control's default column comparer.
using System;
using System.Collections;
using System.Globalization;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// Compares the text forms of two values in the current culture.
    /// </summary>
    public class NameComparer : IComparer
    {
        /// <summary>
        /// Compares the text forms of two values.
        /// </summary>
        public int Compare(object x, object y)
        {
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }
    }
}
