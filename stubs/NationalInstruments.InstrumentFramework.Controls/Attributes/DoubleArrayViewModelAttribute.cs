// Stand-in for the host framework's view-model attribute of double array attributes.
using System.Linq;

namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// Shows a double array attribute with its range, units and formatter.
    /// </summary>
    public class DoubleArrayViewModelAttribute : BaseArrayViewModelAttribute<double>
    {
        private readonly DoubleArrayAttribute attribute;

        /// <summary>
        /// Creates the view-model attribute.
        /// </summary>
        public DoubleArrayViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, DoubleArrayAttribute attribute, IGroupViewModelAttribute parent, string name)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
            this.attribute = attribute;
        }

        /// <summary>
        /// Gets the smallest allowed element.
        /// </summary>
        public double Minimum => this.attribute.Minimum;

        /// <summary>
        /// Gets the largest allowed element.
        /// </summary>
        public double Maximum => this.attribute.Maximum;

        /// <summary>
        /// Gets the formatter of the elements.
        /// </summary>
        public INumericValueFormatter ValueFormatter => this.attribute.ValueFormatter;

        /// <summary>
        /// Gets the units of the elements; null without a formatter.
        /// </summary>
        public IUnits RawUnit => this.attribute.ValueFormatter?.Units;

        /// <summary>
        /// Gets each element as text followed by the units, one string per element.
        /// </summary>
        public override string[] FormattedValueWithUnits
        {
            get
            {
                var label = this.RawUnit?.UnitsLabel;
                return string.IsNullOrEmpty(label) ? base.FormattedValueWithUnits : base.FormattedValueWithUnits.Select(text => text + " " + label).ToArray();
            }
        }
    }
}
