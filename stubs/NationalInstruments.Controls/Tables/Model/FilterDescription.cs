// Stand-in for the host table control's row filter.
using System;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A condition a row must meet to be shown.
    /// </summary>
    public class FilterDescription
    {
        /// <summary>
        /// Creates a filter that shows the rows the predicate accepts.
        /// </summary>
        public FilterDescription(Predicate<object> predicate)
        {
            this.Predicate = predicate;
        }

        /// <summary>
        /// Gets the condition.
        /// </summary>
        internal Predicate<object> Predicate { get; }
    }
}
