// Stand-in for the host framework's factory of double view-model attributes.
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the view-model attribute of a double attribute.
    /// </summary>
    public interface IDoubleViewModelAttributeFactory
    {
        /// <summary>
        /// Creates a double view-model attribute edited with the given interaction mode.
        /// </summary>
        IDoubleViewModelAttribute CreateDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name, NumericTextBoxInteractionModes interactionModes);
    }
}
