using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// An attribute whose value is an action to run on the driver operations. Its view model
    /// attribute is a <see cref="DriverActionViewModelAttribute"/>.
    /// </summary>
    public class DriverActionAttribute : Attribute<Action<IDriverOperations>>
    {
        public DriverActionAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, Action<IDriverOperations> value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        /// <summary>
        /// Creates a <see cref="DriverActionViewModelAttribute"/> named after the label.
        /// </summary>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return new DriverActionViewModelAttribute(attributeUpdateStrategy, this, parent, Label);
        }
    }
}
