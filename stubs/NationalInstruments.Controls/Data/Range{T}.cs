// Stand-in for the host controls' range of values (axis ranges).
using System;
using System.Collections.Generic;
using NationalInstruments.Controls.Data;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The values from Minimum to Maximum.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public readonly struct Range<T> : IRange, IEquatable<Range<T>>
    {
        /// <summary>
        /// Creates a range.
        /// </summary>
        public Range(T minimum, T maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        /// <summary>
        /// Gets the smallest value.
        /// </summary>
        public T Minimum { get; }

        /// <summary>
        /// Gets the largest value.
        /// </summary>
        public T Maximum { get; }

        /// <summary>
        /// Tells whether two ranges have the same ends.
        /// </summary>
        public static bool operator ==(Range<T> left, Range<T> right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Tells whether two ranges differ in an end.
        /// </summary>
        public static bool operator !=(Range<T> left, Range<T> right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Tells whether the other range has the same ends.
        /// </summary>
        public bool Equals(Range<T> other)
        {
            return EqualityComparer<T>.Default.Equals(this.Minimum, other.Minimum) && EqualityComparer<T>.Default.Equals(this.Maximum, other.Maximum);
        }

        /// <summary>
        /// Tells whether the object is a range with the same ends.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Range<T> other && this.Equals(other);
        }

        /// <summary>
        /// Returns a hash code made from both ends.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(this.Minimum, this.Maximum);
        }
    }
}
