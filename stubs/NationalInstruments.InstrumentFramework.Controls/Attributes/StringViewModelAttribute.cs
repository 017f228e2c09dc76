// Stand-in for the host framework's view-model attribute of a string attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a string attribute with the given control.
    /// </summary>
    internal sealed class StringViewModelAttribute : ViewModelAttribute<string>, IStringViewModelAttribute
    {
        private readonly IStringAttribute attribute;
        private readonly bool readOnly;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public StringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IStringAttribute attribute, IGroupViewModelAttribute parent, string name, StringControlType controlType, ViewModelAttributeOptions options, bool readOnly)
            : base(attributeUpdateStrategy, attribute, parent, name, options)
        {
            this.attribute = attribute;
            this.ControlType = controlType;
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Gets the control that shows the attribute.
        /// </summary>
        public StringControlType ControlType { get; }

        /// <inheritdoc/>
        public override bool IsCellInlineEditable => !this.readOnly && base.IsCellInlineEditable;

        /// <inheritdoc/>
        public string CurrentValue
        {
            get => this.attribute.CurrentValue;
            set => this.UpdateAttribute(this.attribute, value);
        }

        /// <inheritdoc/>
        public override object CurrentValueAsObject
        {
            get => this.CurrentValue;
            set => this.CurrentValue = (string)value;
        }
    }
}
