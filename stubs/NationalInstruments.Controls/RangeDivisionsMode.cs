// Stand-in for the host control library's rule for how an axis range is divided.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// How many divisions an axis shows: chosen automatically or a fixed count.
    /// </summary>
    public sealed class RangeDivisionsMode
    {
        private RangeDivisionsMode(int count)
        {
            this.Count = count;
        }

        /// <summary>
        /// Gets the mode in which the axis chooses the divisions itself.
        /// </summary>
        public static RangeDivisionsMode Auto { get; } = new RangeDivisionsMode(0);

        /// <summary>
        /// Gets the fixed number of divisions, or 0 in automatic mode.
        /// </summary>
        public int Count { get; }

        /// <summary>
        /// Creates a mode that divides the range into the given number of divisions.
        /// </summary>
        public static RangeDivisionsMode CreateCountMode(int count)
        {
            return new RangeDivisionsMode(count);
        }
    }
}
