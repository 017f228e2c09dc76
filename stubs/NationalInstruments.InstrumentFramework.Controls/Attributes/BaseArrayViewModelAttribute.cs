// Stand-in for the host framework's base view-model attribute of array attributes.
using System;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an array attribute; setting the array updates the model attribute.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public class BaseArrayViewModelAttribute<T> : ViewModelAttribute<T[]>, IArrayViewModelAttribute
    {
        private readonly IArrayAttribute<T> attribute;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public BaseArrayViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IArrayAttribute<T> attribute, IGroupViewModelAttribute parent, string name)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
            this.attribute = attribute;
        }

        /// <summary>
        /// Gets or sets the array.
        /// </summary>
        public T[] CurrentValue
        {
            get => this.attribute.CurrentValue;
            set => this.UpdateAttribute(this.attribute, value);
        }

        /// <inheritdoc/>
        public override object CurrentValueAsObject
        {
            get => this.CurrentValue;
            set => this.CurrentValue = (T[])value;
        }

        /// <summary>
        /// Gets each element as text, one string per element.
        /// </summary>
        public virtual string[] FormattedValueWithUnits =>
            (this.CurrentValue ?? Array.Empty<T>()).Select(element => Convert.ToString(element, CultureInfo.CurrentCulture)).ToArray();

        /// <inheritdoc/>
        public override string DisplayString => string.Join(", ", this.FormattedValueWithUnits);
    }
}
