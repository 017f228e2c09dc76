// Stand-in for the host framework's array attribute of doubles with a range.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An array of doubles with an allowed range, a formatter and the value of a new element.
    /// </summary>
    public class DoubleArrayAttribute : ArrayAttribute<double>
    {
        /// <summary>
        /// Creates a double array attribute.
        /// </summary>
        public DoubleArrayAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, double[] value, double defaultArrayElement, double minimum, double maximum, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
            this.DefaultArrayElement = defaultArrayElement;
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.ValueFormatter = valueFormatter;
        }

        /// <summary>
        /// Gets the value of a newly added element.
        /// </summary>
        public double DefaultArrayElement { get; }

        /// <summary>
        /// Gets the smallest allowed element.
        /// </summary>
        public double Minimum { get; }

        /// <summary>
        /// Gets the largest allowed element.
        /// </summary>
        public double Maximum { get; }

        /// <summary>
        /// Gets the formatter of the elements.
        /// </summary>
        public INumericValueFormatter ValueFormatter { get; }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return new Document.Plugin.DoubleArrayViewModelAttribute(attributeUpdateStrategy, this, parent, this.Label);
        }
    }
}
