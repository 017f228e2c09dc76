// Stand-in for the host framework's view-model attribute of an enum attribute.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an enum attribute by the display texts of its values.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    internal sealed class EnumViewModelAttribute<T> : ViewModelAttribute<T>, IEnumViewModelAttribute
    {
        private readonly IEnumAttribute<T> attribute;
        private readonly bool readOnly;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public EnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IEnumAttribute<T> attribute, IGroupViewModelAttribute parent, string name, EnumControlType controlType, ViewModelAttributeOptions options, bool readOnly)
            : base(attributeUpdateStrategy, attribute, parent, name, options)
        {
            this.attribute = attribute;
            this.ControlType = controlType;
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Gets the control that shows the attribute.
        /// </summary>
        public EnumControlType ControlType { get; }

        /// <inheritdoc/>
        public string CurrentValueAsString => this.attribute.CurrentValueAsString;

        /// <inheritdoc/>
        public IEnumerable<IEnumValueInformation> SupportedValuesAndInformation => this.attribute.SupportedEnumValueInformationPairs.Values.ToList();

        /// <inheritdoc/>
        public override bool IsCellInlineEditable => !this.readOnly && base.IsCellInlineEditable;

        /// <inheritdoc/>
        public override Type ValueType => typeof(string);

        /// <summary>
        /// Gets or sets the value by its display text; a value of the enum type is accepted as well.
        /// </summary>
        public override object CurrentValueAsObject
        {
            get => this.CurrentValueAsString;
            set
            {
                var match = this.attribute.SupportedEnumValueInformationPairs.FirstOrDefault(pair => string.Equals(pair.Value.ValueAsString, value as string, StringComparison.OrdinalIgnoreCase));
                this.UpdateAttribute(this.attribute, match.Value != null ? match.Key : (T)value);
            }
        }

        /// <inheritdoc/>
        public override string DisplayString => this.CurrentValueAsString;
    }
}
