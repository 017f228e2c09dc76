// Stand-in for the host graph's cursor.
using System;
using System.Collections;
using System.Linq;
using System.Windows;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A cursor placed on a graph at a data position.
    /// </summary>
    public class Cursor : FrameworkElement
    {
        private Point screenPosition = new Point(double.NaN, double.NaN);

        /// <summary>
        /// Raised when the cursor's position changes.
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// Gets or sets the plots the cursor may move along.
        /// </summary>
        public PlotsToSearch AllowablePlots { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether dragging the cursor keeps it on plot data.
        /// </summary>
        public bool SnapToData { get; set; }

        /// <summary>
        /// Gets the data position of the cursor, one value per axis.
        /// </summary>
        public IList Value { get; private set; } = new object[0];

        /// <summary>
        /// Moves the cursor to the data position, one value per axis.
        /// </summary>
        public void SetDataPosition(IEnumerable values)
        {
            this.Value = values.Cast<object>().ToArray();
            this.PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the screen position of the cursor; its coordinates are NaN while it has none.
        /// </summary>
        public Point GetScreenPosition()
        {
            return this.screenPosition;
        }

        /// <summary>
        /// Moves the cursor to the screen position.
        /// </summary>
        public void SetScreenPosition(Point position)
        {
            this.screenPosition = position;
            this.PositionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
