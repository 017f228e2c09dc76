// Stand-in for the host framework's view-model attribute of a double attribute.
using System.Globalization;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a double attribute, formatted with its units.
    /// </summary>
    internal sealed class DoubleViewModelAttribute : ViewModelAttribute<double>, IDoubleViewModelAttribute
    {
        private readonly IDoubleAttribute attribute;
        private readonly bool readOnly;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public DoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IDoubleAttribute attribute, IGroupViewModelAttribute parent, string name, bool readOnly, NumericTextBoxInteractionModes interactionModes)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
            this.attribute = attribute;
            this.readOnly = readOnly;
        }

        /// <inheritdoc/>
        public double Minimum => this.attribute.Minimum;

        /// <inheritdoc/>
        public double Maximum => this.attribute.Maximum;

        /// <inheritdoc/>
        public override bool IsCellInlineEditable => !this.readOnly && base.IsCellInlineEditable;

        /// <inheritdoc/>
        public override object CurrentValueAsObject
        {
            get => this.attribute.CurrentValue;
            set => this.UpdateAttribute(this.attribute, (double)value);
        }

        /// <inheritdoc/>
        public string FormattedValueWithUnits
        {
            get
            {
                var format = (this.attribute as DoubleAttribute)?.FormatString ?? "G";
                var text = this.attribute.CurrentValue.ToString(format, CultureInfo.CurrentCulture);
                var label = this.attribute.Units?.UnitsLabel;
                return string.IsNullOrEmpty(label) ? text : text + " " + label;
            }
        }

        /// <inheritdoc/>
        public override string DisplayString => this.FormattedValueWithUnits;
    }
}
