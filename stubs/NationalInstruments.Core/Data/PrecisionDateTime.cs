// Stand-in for the host's high-precision point in time.
using System;

namespace NationalInstruments
{
    /// <summary>
    /// A point in time; a new instance is the earliest time.
    /// </summary>
    public readonly struct PrecisionDateTime
    {
        private readonly DateTime value;

        /// <summary>
        /// Creates the point in time of a date and time.
        /// </summary>
        public PrecisionDateTime(DateTime dateTime)
        {
            this.value = dateTime;
        }

        /// <summary>
        /// Gets the earliest time.
        /// </summary>
        public static PrecisionDateTime MinValue => default;

        /// <summary>
        /// Gets the time between two points in time.
        /// </summary>
        public static PrecisionTimeSpan operator -(PrecisionDateTime left, PrecisionDateTime right)
        {
            return new PrecisionTimeSpan((left.value - right.value).TotalSeconds);
        }
    }
}
