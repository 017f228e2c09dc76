/*
 * Extends the framework string attribute with a viewable flag, a remembered default value and
 * monitor-mode availability exposed through IAttributeInternal; availability flag changes go to
 * AttributeInternalUtility with this instance.
 */
using System;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     An <see cref="IStringAttribute" /> whose value is settable from the driver nodes and gettable from the host UI.
    /// </summary>
    public class StringAttribute : NationalInstruments.InstrumentFramework.StringAttribute, IStringAttribute, IAttributeInternal
    {
        private readonly string _defaultValue;
        private bool _viewable;
        private readonly bool _availableInMonitorMode;

        public StringAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            string value,
            bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            _defaultValue = value;
            _availableInMonitorMode = availableInMonitorMode;
            // _viewable starts false, so this assignment changes it and marks the new attribute
            // dirty.
            Viewable = true;
        }

        /// <summary>
        /// Reads true only when the flag is set and the attribute is Available; the setter marks
        /// dirty only on a real change.
        /// </summary>
        public bool Viewable
        {
            get => _viewable && Available;
            set
            {
                if (!_viewable.Equals(value))
                {
                    _viewable = value;
                    MarkDirty();
                }
            }
        }

        AvailabilityModifierFlags IAttributeInternal.AvailabilityModifierFlag { get; set; }
        bool IAttributeInternal.AvailableInMonitorMode => _availableInMonitorMode;

        /// <summary>
        /// Forces the value back to the one given to the constructor, whatever updates came since.
        /// </summary>
        public void ResetValueToDefault()
        {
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

        protected override void DeepCopyAttribute(Attribute<string> other)
        {
            var attribute = (StringAttribute)other;
            // Copies the raw field rather than the Viewable property, so the source's Available
            // state is not folded in and no MarkDirty runs here; the cast above throws if other is
            // another type.
            _viewable = attribute._viewable;
            base.DeepCopyAttribute(other);
        }
    }
}
