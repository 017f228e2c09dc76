// Stand-in for the host graph's divisions of an axis range.
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The tick divisions of an axis range.
    /// </summary>
    public class RangeDivisions
    {
        /// <summary>
        /// Gets or sets how many divisions there are.
        /// </summary>
        public RangeDivisionsMode Mode { get; set; } = RangeDivisionsMode.Auto;

        /// <summary>
        /// Gets or sets whether the tick marks are shown.
        /// </summary>
        public Visibility TickVisibility { get; set; }

        /// <summary>
        /// Gets or sets the size of a tick mark.
        /// </summary>
        public Size TickSize { get; set; }
    }
}
