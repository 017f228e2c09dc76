// Stand-in for the host table control's natural-order text comparer.
using System;
using System.Collections;
using System.Globalization;

namespace NationalInstruments.Controls.Tables
{
    /// <summary>
    /// Compares the text of two values so that runs of digits compare by their number, for example "Marker 2" before "Marker 10".
    /// </summary>
    public class AlphanumericStringComparer : IComparer
    {
        /// <summary>
        /// Compares the text forms of two values.
        /// </summary>
        public int Compare(object x, object y)
        {
            string left = Convert.ToString(x, CultureInfo.CurrentCulture) ?? string.Empty;
            string right = Convert.ToString(y, CultureInfo.CurrentCulture) ?? string.Empty;
            int i = 0;
            int j = 0;
            while (i < left.Length && j < right.Length)
            {
                if (char.IsDigit(left[i]) && char.IsDigit(right[j]))
                {
                    int leftStart = i;
                    int rightStart = j;
                    while (i < left.Length && char.IsDigit(left[i]))
                    {
                        i++;
                    }

                    while (j < right.Length && char.IsDigit(right[j]))
                    {
                        j++;
                    }

                    string leftDigits = left.Substring(leftStart, i - leftStart).TrimStart('0');
                    string rightDigits = right.Substring(rightStart, j - rightStart).TrimStart('0');
                    int result = leftDigits.Length != rightDigits.Length
                        ? leftDigits.Length.CompareTo(rightDigits.Length)
                        : string.CompareOrdinal(leftDigits, rightDigits);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    int result = string.Compare(left, i, right, j, 1, StringComparison.CurrentCultureIgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }

                    i++;
                    j++;
                }
            }

            return (left.Length - i).CompareTo(right.Length - j);
        }
    }
}
