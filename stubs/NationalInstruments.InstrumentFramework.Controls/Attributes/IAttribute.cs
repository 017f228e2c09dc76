// Stand-in for the host framework's attribute interface.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A value of the instrument's model with its access, availability and dirty state.
    /// </summary>
    public interface IAttribute
    {
        /// <summary>
        /// Gets the current access.
        /// </summary>
        AttributeAccess Access { get; }

        /// <summary>
        /// Gets whether the attribute is available.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Gets or sets whether the attribute is shown; reads false while it is not available.
        /// </summary>
        bool Viewable { get; set; }

        /// <summary>
        /// Gets or sets the display label.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets the tag that identifies the attribute.
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Gets whether the attribute changed since it was last marked clean.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets when and how a change is applied.
        /// </summary>
        UpdateBehavior UpdateBehavior { get; }

        /// <summary>
        /// Returns whether the attribute is shown.
        /// </summary>
        bool IsViewable();

        /// <summary>
        /// Marks the attribute changed.
        /// </summary>
        void MarkDirty();

        /// <summary>
        /// Marks the attribute unchanged.
        /// </summary>
        void MarkClean();

        /// <summary>
        /// Makes the attribute available.
        /// </summary>
        void MarkAvailable();

        /// <summary>
        /// Makes the attribute unavailable.
        /// </summary>
        void MarkNotAvailable();

        /// <summary>
        /// Adds a reason that can make the attribute read-only.
        /// </summary>
        void AddAccessModifier(AttributeAccessModifier modifier);

        /// <summary>
        /// Removes a reason that can make the attribute read-only.
        /// </summary>
        void RemoveAccessModifier(AttributeAccessModifier modifier);

        /// <summary>
        /// Adds a reason that can make the attribute unavailable.
        /// </summary>
        void AddAvailabilityModifierFlag(AvailabilityModifierFlags flag);

        /// <summary>
        /// Removes a reason that can make the attribute unavailable.
        /// </summary>
        void RemoveAvailabilityModifierFlag(AvailabilityModifierFlags flag);

        /// <summary>
        /// Sets the value back to its default.
        /// </summary>
        void ResetValueToDefault();

        /// <summary>
        /// Creates the update that sets the given value.
        /// </summary>
        IUpdateAction CreateUpdateAction(object value, Action completion);

        /// <summary>
        /// Copies the value of another attribute of the same kind.
        /// </summary>
        void DeepCopy(IAttribute other);

        /// <summary>
        /// Creates the view-model attribute that shows this attribute.
        /// </summary>
        IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null);
    }
}
