// Stand-in for the host framework's integer attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a 64-bit integer within a range.
    /// </summary>
    public class IntegerAttribute : NumericAttribute<long>, IIntegerAttribute
    {
        /// <summary>
        /// Creates an integer attribute.
        /// </summary>
        public IntegerAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, long minimum, long maximum, long value, long interval, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter, availableInMonitorMode)
        {
        }

        /// <inheritdoc/>
        public IIntegerViewModelAttribute CreateIntegerViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name)
        {
            return new IntegerViewModelAttribute(attributeUpdateStrategy, this, parent, name);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return this.CreateIntegerViewModelAttribute(attributeUpdateStrategy, parent, this.Label);
        }
    }
}
