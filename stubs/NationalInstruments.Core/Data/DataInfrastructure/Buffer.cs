// Stand-in for the host data infrastructure's disposable value buffer.
using System;

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// A run of values with their unit and traits; disposing it releases the values.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public sealed class Buffer<T> : IDisposable
    {
        private T[] values;

        /// <summary>
        /// Creates a buffer over the given values.
        /// </summary>
        public Buffer(T[] values, Unit unit, object traits)
        {
            this.values = values;
            this.Unit = unit;
            this.Traits = traits;
        }

        /// <summary>
        /// Gets the unit of the values.
        /// </summary>
        public Unit Unit { get; }

        /// <summary>
        /// Gets the traits that describe the values.
        /// </summary>
        public object Traits { get; }

        /// <summary>
        /// Returns a new buffer holding each value passed through the transform.
        /// </summary>
        public Buffer<T> Transform(Func<T, T> transform, Unit unit, object traits)
        {
            return new Buffer<T>(Array.ConvertAll(this.values, value => transform(value)), unit, traits);
        }

        /// <summary>
        /// Releases the values.
        /// </summary>
        public void Dispose()
        {
            this.values = null;
        }
    }
}
