// Stand-in for the host framework's base attribute that holds a typed value.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds a value and its default, reports access and availability, and marks itself dirty when it changes.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public abstract class Attribute<T> : IAttribute, IBoxedValueAttribute
    {
        private readonly AttributeAccessBehavior accessBehavior;
        private readonly bool availableInMonitorMode;
        private T defaultValue;
        private AttributeAccessModifier accessModifiers;
        private AvailabilityModifierFlags availabilityFlags;
        private bool available = true;
        private bool viewable = true;

        /// <summary>
        /// Creates an attribute with the given value, which is also its default.
        /// </summary>
        protected Attribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, T value, bool availableInMonitorMode = true)
        {
            this.accessBehavior = accessBehavior;
            this.UpdateBehavior = updateBehavior;
            this.HelpSource = helpSource;
            this.availableInMonitorMode = availableInMonitorMode;
            this.defaultValue = value;
            this.CurrentValueInternal = value;
            this.Label = string.Empty;
            this.IsDirty = true;
        }

        /// <summary>
        /// Creates a copy of another attribute.
        /// </summary>
        protected Attribute(Attribute<T> that)
            : this(that.accessBehavior, that.UpdateBehavior, that.HelpSource, that.CurrentValueInternal, that.availableInMonitorMode)
        {
            this.defaultValue = that.defaultValue;
            this.accessModifiers = that.accessModifiers;
            this.availabilityFlags = that.availabilityFlags;
            this.available = that.available;
            this.viewable = that.viewable;
            this.Label = that.Label;
            this.Tag = that.Tag;
        }

        /// <summary>
        /// Gets or sets the value; a changed value marks the attribute dirty.
        /// </summary>
        public T CurrentValue
        {
            get => this.CurrentValueInternal;
            set
            {
                var coerced = this.CoerceValue(value);
                this.VerifyValue(coerced);
                if (!EqualityComparer<T>.Default.Equals(this.CurrentValueInternal, coerced))
                {
                    this.CurrentValueInternal = coerced;
                    this.ReformatFromValue(coerced);
                    this.MarkDirty();
                }
            }
        }

        /// <inheritdoc/>
        public AttributeAccess Access
        {
            get
            {
                var readOnly = this.accessBehavior == AttributeAccessBehavior.AlwaysReadOnly
                    || this.accessModifiers.HasFlag(AttributeAccessModifier.ReadOnly)
                    || this.accessModifiers.HasFlag(AttributeAccessModifier.LockedDuringAcquisition)
                    || (this.accessModifiers.HasFlag(AttributeAccessModifier.Behavior)
                        && (this.accessBehavior == AttributeAccessBehavior.MonitorModeReadOnly || this.accessBehavior == AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly))
                    || (this.accessModifiers.HasFlag(AttributeAccessModifier.Inactive)
                        && (this.accessBehavior == AttributeAccessBehavior.InactiveInControllerModeReadOnly || this.accessBehavior == AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly));
                return readOnly ? AttributeAccess.ReadOnly : AttributeAccess.ReadWrite;
            }
        }

        /// <inheritdoc/>
        public bool Available => this.available;

        /// <inheritdoc/>
        public bool Viewable
        {
            get => this.viewable && this.Available;
            set
            {
                if (this.viewable != value)
                {
                    this.viewable = value;
                    this.MarkDirty();
                }
            }
        }

        /// <inheritdoc/>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the tag that identifies the attribute.
        /// </summary>
        public string Tag { get; set; }

        /// <inheritdoc/>
        public bool IsDirty { get; private set; }

        /// <inheritdoc/>
        public UpdateBehavior UpdateBehavior { get; private set; }

        /// <summary>
        /// Gets the help that describes the attribute.
        /// </summary>
        public IHelpSource HelpSource { get; }

        /// <inheritdoc/>
        Type IBoxedValueAttribute.BoxedValueType => typeof(T);

        /// <inheritdoc/>
        object IBoxedValueAttribute.BoxedValue
        {
            get => this.CurrentValueInternal;
            set => this.CurrentValue = (T)value;
        }

        /// <summary>
        /// Gets the stored value without coercion or checks.
        /// </summary>
        protected T CurrentValueInternal { get; private set; }

        /// <inheritdoc/>
        public bool IsViewable()
        {
            return this.Viewable;
        }

        /// <inheritdoc/>
        public void MarkDirty()
        {
            this.IsDirty = true;
        }

        /// <inheritdoc/>
        public void MarkClean()
        {
            this.IsDirty = false;
        }

        /// <inheritdoc/>
        public void MarkAvailable()
        {
            if (!this.available)
            {
                this.available = true;
                this.MarkDirty();
            }
        }

        /// <inheritdoc/>
        public void MarkNotAvailable()
        {
            if (this.available)
            {
                this.available = false;
                this.MarkDirty();
            }
        }

        /// <inheritdoc/>
        public void AddAccessModifier(AttributeAccessModifier modifier)
        {
            if (!this.accessModifiers.HasFlag(modifier))
            {
                this.accessModifiers |= modifier;
                this.MarkDirty();
            }
        }

        /// <inheritdoc/>
        public void RemoveAccessModifier(AttributeAccessModifier modifier)
        {
            if ((this.accessModifiers & modifier) != AttributeAccessModifier.None)
            {
                this.accessModifiers &= ~modifier;
                this.MarkDirty();
            }
        }

        /// <inheritdoc/>
        public void AddAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            this.availabilityFlags |= flag;
            this.UpdateAvailability();
        }

        /// <inheritdoc/>
        public void RemoveAvailabilityModifierFlag(AvailabilityModifierFlags flag)
        {
            this.availabilityFlags &= ~flag;
            this.UpdateAvailability();
        }

        /// <inheritdoc/>
        public void ResetValueToDefault()
        {
            this.ForceCurrentValue(this.defaultValue);
        }

        /// <summary>
        /// Sets the value and marks the attribute dirty even when the value is unchanged.
        /// </summary>
        public void ForceCurrentValue(T value)
        {
            var coerced = this.CoerceValue(value);
            this.VerifyValue(coerced);
            this.CurrentValueInternal = coerced;
            this.ReformatFromValue(coerced);
            this.MarkDirty();
        }

        /// <summary>
        /// Changes the update behavior.
        /// </summary>
        public void ModifyUpdateBehavior(UpdateBehavior updateBehavior)
        {
            this.UpdateBehavior = updateBehavior;
        }

        /// <inheritdoc/>
        public virtual IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            return new UpdateAction(() => this.CurrentValue = (T)value, completion, this.UpdateBehavior);
        }

        /// <summary>
        /// Creates the update that sets the current value again, so its observers see it once more.
        /// </summary>
        public IUpdateAction CreateRestoreValueUpdateAction(Action completion)
        {
            return new UpdateAction(() => this.ForceCurrentValue(this.CurrentValueInternal), completion, this.UpdateBehavior);
        }

        /// <inheritdoc/>
        public virtual IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return new ViewModelAttribute<T>(attributeUpdateStrategy, this, parent, this.Label);
        }

        /// <inheritdoc/>
        public void DeepCopy(IAttribute other)
        {
            if (other is Attribute<T> typedOther)
            {
                this.DeepCopyAttribute(typedOther);
            }
        }

        /// <summary>
        /// Replaces the stored value without checks and marks the attribute dirty.
        /// </summary>
        protected void ChangeBackingStore(T value)
        {
            this.CurrentValueInternal = value;
            this.MarkDirty();
        }

        /// <summary>
        /// Returns the value that is stored for the given one; the base stores it unchanged.
        /// </summary>
        protected virtual T CoerceValue(T value)
        {
            return value;
        }

        /// <summary>
        /// Checks a value before it is stored; the base accepts every value.
        /// </summary>
        protected virtual void VerifyValue(T value)
        {
        }

        /// <summary>
        /// Updates formatting after a value is stored; the base does nothing.
        /// </summary>
        protected virtual void ReformatFromValue(T value)
        {
        }

        /// <summary>
        /// Copies the value, access and availability of another attribute of the same kind and marks this one dirty.
        /// </summary>
        protected virtual void DeepCopyAttribute(Attribute<T> other)
        {
            this.accessModifiers = other.accessModifiers;
            this.availabilityFlags = other.availabilityFlags;
            this.available = other.available;
            this.ChangeBackingStore(other.CurrentValueInternal);
        }

        private void UpdateAvailability()
        {
            if (this.availabilityFlags.HasFlag(AvailabilityModifierFlags.UnavailableAlways)
                || (this.availabilityFlags.HasFlag(AvailabilityModifierFlags.MonitorMode) && !this.availableInMonitorMode))
            {
                this.MarkNotAvailable();
            }
            else
            {
                this.MarkAvailable();
            }
        }
    }
}
