
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// The label for a Y-axis of a graph created using an
    /// <see cref="IEnumAttribute{T}"/> for Y values.
    /// </summary>
    public class EnumAttributeBasedLabelStrategy : ILabelStrategy
    {
        /// <summary>
        /// The label is read from this setting on every call, so a later change to its value is
        /// picked up without building a new strategy.
        /// </summary>
        private readonly IEnumAttribute<long> _axisLabelAttribute;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumAttributeBasedLabelStrategy"/> class.
        /// </summary>
        /// <param name="axisLabelAttribute">Axis label attribute.</param>
        public EnumAttributeBasedLabelStrategy(IEnumAttribute<long> axisLabelAttribute) =>
            _axisLabelAttribute = axisLabelAttribute;

        /// <inheritdoc />
        public string GetLabel() => _axisLabelAttribute.CurrentValueAsString;
    }
}
