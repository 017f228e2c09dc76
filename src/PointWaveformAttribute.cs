using System;
using NationalInstruments.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     An <see cref="IReferenceAttribute{TItem}"/> whose underlying data is a type that has <see cref="PointWaveform"/> as a raw type (i.e. a List<PointWaveform>)
    ///     that is settable from the driver nodes and gettable from the host UI.
    /// </summary>
    public class PointWaveformAttribute : Attribute<PointWaveform>, IReferenceAttribute<PointWaveform>, IAttributeInternal
    {
        /// <summary>
        /// The raw flag; the public Viewable getter also requires Available to be true.
        /// </summary>
        private bool _viewable;
        private readonly bool _availableInMonitorMode;
        /// <summary>
        /// Kept separately from the base default so that a reset always has an empty waveform to go
        /// back to.
        /// </summary>
        private readonly PointWaveform _defaultValue = PointWaveform.Empty;

        /// <summary>
        /// Instantiates a <see cref="PointWaveformAttribute"/>.
        /// </summary>
        /// <param name="accessBehavior">Specifies the read and write access behavior of a driver attribute.</param>
        /// <param name="updateBehavior">Specifies when an attribute update becomes effective.</param>
        /// <param name="helpSource">Specifies the context-sensitive help associated with this attribute.</param>
        /// <param name="availableInMonitorMode">Indicates whether the attribute can be accessed when the device is in monitor mode.</param>
        public PointWaveformAttribute(AttributeAccessBehavior accessBehavior,
                               UpdateBehavior updateBehavior,
                               IHelpSource helpSource,
                               bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, PointWaveform.Empty)
        {
            _availableInMonitorMode = availableInMonitorMode;
            // Goes through the setter so the initial true marks the attribute dirty.
            Viewable = true;
        }

        /// <summary>
        /// Indicates whether the attribute is viewable. This attribute can be used in conjunction with
        /// an "ignore" flag to blank the plot when appropriate.
        /// </summary>
        public bool Viewable
        {
            // Reads false while the attribute is unavailable, whatever was set.
            get { return _viewable && Available; }
            set
            {
                // Marks the attribute dirty only when the value really changes, so repeating the
                // same value does not cause extra updates.
                if (!_viewable.Equals(value))
                {
                    _viewable = value;
                    MarkDirty();
                }
            }
        }

        /// <summary>
        /// Gets the channel name of the waveform.
        /// </summary>
        public string Name
        {
            get => CurrentValue.ChannelName;
            // Writes the name onto the current waveform itself, so every holder of that waveform
            // sees the new name.
            private set
            {
                // Throws when the current channel name is null, because Equals is called on it.
                if (!CurrentValue.ChannelName.Equals(value))
                {
                    CurrentValue.ChannelName = value;
                    MarkDirty();
                }
            }
        }

        AvailabilityModifierFlags IAttributeInternal.AvailabilityModifierFlag { get; set; }
        bool IAttributeInternal.AvailableInMonitorMode => _availableInMonitorMode;

        /// <summary>
        /// Updates <see cref="PointWaveform"/>.
        /// </summary>
        /// <param name="newValue">The new waveform.</param>
        /// <param name="name">the new name for the channel</param>
        public void UpdateData(PointWaveform newValue, string name)
        {
            // Validation runs first, so a null waveform throws before the channel name is
            // assigned.
            VerifyValueInRange(newValue);
            // Sets the name on the caller's object before storing it, so the caller's waveform is
            // changed as well.
            newValue.ChannelName = name;
            ChangeBackingStore(newValue);
            // By this point the current value already carries the name, so this setter finds no
            // difference and does not mark the attribute dirty.
            Name = name;
        }

        /// <summary>
        ///     Determines if the value passed in is the same as the current value of the PointWaveform.
        /// </summary>
        /// <param name="otherValue">The value to be compared with the current value.</param>
        /// <returns>A bool indicating if the values are the same or not.</returns>
        public bool EqualsValue(PointWaveform otherValue)
        {
            // Skips the sample comparison when both are the same waveform; a null otherValue that
            // is not the current value throws at the count check.
            if (ReferenceEquals(CurrentValueInternal, otherValue))
            {
                return true;
            }

            // Compares only sample counts and then samples; channel name and units play no part in
            // equality.
            if (CurrentValueInternal.SampleCount != otherValue.SampleCount)
            {
                return false;
            }

            for (int i = 0; i < CurrentValueInternal.SampleCount; ++i)
            {
                if (!CurrentValueInternal.Samples[i].Equals(otherValue.Samples[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes a deep copy of the <see cref="PointWaveform"/>[point by point in the duplication of underlying sample storage].
        /// </summary>
        /// <param name="otherValue">the value of this attribute that needs to be deep copied.</param>
        public void DeepCopyValue(PointWaveform otherValue)
        {
            // Stores a copy so that later changes to otherValue's samples never reach this
            // attribute.
            ChangeBackingStore(otherValue.Duplicate());
        }

        public void ResetValueToDefault()
        {
            // Forces the shared default instance, so it is marked dirty even when the current
            // value already compares equal.
            ForceCurrentValue(_defaultValue);
        }

        public void AddAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            AttributeInternalUtility.AddAvailabilityModifierFlag(this, flag);
        }

        public void RemoveAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            AttributeInternalUtility.RemoveAvailabilityModifierFlag(this, flag);
        }

        /// <summary>
        /// A hook for derived classes to implement custom value verification.
        /// </summary>
        /// <param name="value">The value that has been set.</param>
        protected override void VerifyValue(PointWaveform value)
        {
            // This can be overridden to provide boundary checking if desired.
        }

        /// <summary>
        ///     A hook for derived classes to implement custom value verification.
        /// </summary>
        /// <param name="value">The value that has been set.</param>
        protected override void ReformatFromValue(PointWaveform value)
        {
            // This can be overridden to provide value formatting if desired.
        }

        protected override void DeepCopyAttribute(Attribute<PointWaveform> other)
        {
            var attribute = (PointWaveformAttribute)other;
            // Copies the viewability that the other attribute reports, which already includes that
            // attribute's Available state.
            Viewable = attribute.Viewable;
            // This will cause the dirty marking that we need since the serialization of current value ignores dirtiness.
            this.ForceCurrentValue(attribute.CurrentValueInternal);
        }

        /// <summary>
        /// A hook for derived classes to implement custom waveform verification.
        /// </summary>
        /// <param name="waveform">The value of the waveform that has been set.</param>
        protected virtual void VerifyValueInRange(PointWaveform waveform)
        {
            // Null is the only check; derived classes can add range checks while keeping this one.
            ArgumentNullException.ThrowIfNull(waveform);
        }
    }
}
