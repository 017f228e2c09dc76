/*
 * Extends the framework coercible integer attribute with a viewable flag gated on availability, a
 * default remembered from the constructor's value, a fixed monitor-mode flag, and availability
 * modifier flags that a shared utility changes through the internal interface.
 */
using Newtonsoft.Json;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Implementation of base <see cref="IntegerCoercibleAttribute"/>.
    /// </summary>
    public class IntegerCoercibleAttribute : InstrumentFramework.IntegerCoercibleAttribute, IIntegerAttribute, IAttributeInternal
    {
        private readonly bool _availableInMonitorMode;
        private readonly long _defaultValue;
        private bool _viewable;

        /// <inheritdoc/>
        public IntegerCoercibleAttribute(
            AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
            long minimum, long maximum, long value, long interval, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter)
        {
            // The constructor's value is stored so ResetValueToDefault can put it back later.
            _defaultValue = value;
            _availableInMonitorMode = availableInMonitorMode;
            // Because the field starts false, this set stores true and calls MarkDirty once while
            // constructing.
            Viewable = true;
        }

        /// <inheritdoc/>
        public bool Viewable
        {
            // Returns false whenever Available is false, even if the stored flag is true.
            get => _viewable && Available;
            set
            {
                // Checks the stored flag, not the getter, so setting a value while unavailable
                // still records it and marks the attribute dirty.
                if (!_viewable.Equals(value))
                {
                    _viewable = value;
                    MarkDirty();
                }
            }
        }

        AvailabilityModifierFlags IAttributeInternal.AvailabilityModifierFlag { get; set; }

        bool IAttributeInternal.AvailableInMonitorMode => _availableInMonitorMode;

        /// <inheritdoc/>
        public void ResetValueToDefault()
        {
            // Passes the value saved at construction, not any later value.
            ForceCurrentValue(_defaultValue);
        }

        /// <inheritdoc/>
        public void AddAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            AttributeInternalUtility.AddAvailabilityModifierFlag(this, flag);
        }

        /// <inheritdoc/>
        public void RemoveAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            AttributeInternalUtility.RemoveAvailabilityModifierFlag(this, flag);
        }

        /// <summary>
        /// Call base class method to copy values.
        /// </summary>
        protected override void DeepCopyAttribute(InstrumentFramework.Attribute<long> other)
        {
            // An InvalidCastException is thrown if other is not this class; the flag is copied
            // straight into the field, so MarkDirty is not called.
            var castOther = (IntegerCoercibleAttribute)other;
            _viewable = castOther._viewable;
            base.DeepCopyAttribute(other);
        }
    }
}
