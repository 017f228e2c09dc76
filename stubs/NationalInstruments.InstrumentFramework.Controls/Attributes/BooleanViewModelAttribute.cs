// Stand-in for the host framework's view-model attribute of a boolean attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a boolean attribute with the given control.
    /// </summary>
    internal sealed class BooleanViewModelAttribute : ViewModelAttribute<bool>, IBooleanViewModelAttribute
    {
        private readonly IBooleanAttribute attribute;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public BooleanViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IBooleanAttribute attribute, IGroupViewModelAttribute parent, string name, BooleanControlType controlType)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
            this.attribute = attribute;
            this.ControlType = controlType;
        }

        /// <summary>
        /// Gets the control that shows the attribute.
        /// </summary>
        public BooleanControlType ControlType { get; }

        /// <inheritdoc/>
        public bool? CurrentValue
        {
            get => this.attribute.CurrentValue;
            set => this.UpdateAttribute(this.attribute, value.GetValueOrDefault());
        }

        /// <inheritdoc/>
        public override object CurrentValueAsObject
        {
            get => this.CurrentValue;
            set => this.CurrentValue = (bool?)value;
        }

        /// <inheritdoc/>
        public override string DisplayString
        {
            get
            {
                var text = this.attribute is BooleanAttribute booleanAttribute
                    ? (this.CurrentValue.GetValueOrDefault() ? booleanAttribute.TrueValueAsString : booleanAttribute.FalseValueAsString)
                    : null;
                return string.IsNullOrEmpty(text) ? base.DisplayString : text;
            }
        }
    }
}
