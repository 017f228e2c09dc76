// Stand-in for the host framework's array attribute.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds an array.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public class ArrayAttribute<T> : Attribute<T[]>, IArrayAttribute<T>
    {
        /// <summary>
        /// Creates an array attribute.
        /// </summary>
        public ArrayAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, T[] value, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
        }

        /// <summary>
        /// Creates a copy of another array attribute; the array itself is copied.
        /// </summary>
        public ArrayAttribute(ArrayAttribute<T> that)
            : base(that)
        {
            this.ChangeBackingStore((T[])that.CurrentValueInternal?.Clone());
        }

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public int Length => this.CurrentValueInternal?.Length ?? 0;

        /// <summary>
        /// Empties the array.
        /// </summary>
        public void Clear()
        {
            this.ChangeBackingStore(Array.Empty<T>());
        }

        /// <inheritdoc/>
        public virtual IArrayAttribute<T> Duplicate()
        {
            return new ArrayAttribute<T>(this);
        }
    }
}
