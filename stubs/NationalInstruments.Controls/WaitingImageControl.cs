// Stand-in for the host control library's busy indicator.
using System.Windows.Controls;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// An image that shows that work is going on.
    /// </summary>
    public class WaitingImageControl : Control
    {
        /// <summary>
        /// Gets or sets what the image shows.
        /// </summary>
        public SpinningImageState SpinningImageState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the image is drawn for a dark background.
        /// </summary>
        public bool IsDarkBackground { get; set; }
    }
}
