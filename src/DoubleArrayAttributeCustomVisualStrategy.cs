
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This <see cref="CustomVisualStrategy"/> class is for displaying a <see cref="DoubleArrayValidator"/>
    /// that has been applied to a <see cref="CustomAttribute"/> <see cref="AttributeConfigurationViewModel"/>.
    /// The custom display strategy is to create a separate configuration view using the enhanced
    /// primitive control editors for each value in the array. This gives a different display from
    /// other primitive array configuration view editors.
    /// </summary>
    public class DoubleArrayAttributeCustomVisualStrategy : BaseArrayAttributeCustomVisualStrategy<double>
    {
        /// <inheritdoc />
        public override CreateCustomVisualDelegate CreateCustomVisual { get; } =
            CreateCustomVisualForArrayConfigurationViewModelAttribute;
    }
}
