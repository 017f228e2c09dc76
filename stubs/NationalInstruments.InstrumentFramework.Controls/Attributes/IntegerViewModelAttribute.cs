// Stand-in for the host framework's view-model attribute of an integer attribute.
using System.Globalization;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an integer attribute with its units.
    /// </summary>
    internal sealed class IntegerViewModelAttribute : ViewModelAttribute<long>, IIntegerViewModelAttribute
    {
        private readonly IIntegerAttribute attribute;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public IntegerViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IIntegerAttribute attribute, IGroupViewModelAttribute parent, string name)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
            this.attribute = attribute;
        }

        /// <inheritdoc/>
        public override object CurrentValueAsObject
        {
            get => this.attribute.CurrentValue;
            set => this.UpdateAttribute(this.attribute, (long)value);
        }

        /// <inheritdoc/>
        public string FormattedValueWithUnits
        {
            get
            {
                var text = this.attribute.CurrentValue.ToString(CultureInfo.CurrentCulture);
                var label = this.attribute.Units?.UnitsLabel;
                return string.IsNullOrEmpty(label) ? text : text + " " + label;
            }
        }

        /// <inheritdoc/>
        public override string DisplayString => this.FormattedValueWithUnits;
    }
}
