// Stand-in for the host framework's factory of boolean view-model attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the view-model attribute of a boolean attribute.
    /// </summary>
    public interface IBooleanViewModelAttributeFactory
    {
        /// <summary>
        /// Creates a boolean view-model attribute.
        /// </summary>
        IBooleanViewModelAttribute CreateBooleanViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null, BooleanControlType controlType = BooleanControlType.CheckBox);
    }
}
