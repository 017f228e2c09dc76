/*
 * A view-model attribute for a DriverActionAttribute, whose value is a delegate run against driver
 * operations. It reads and writes that delegate through the model attribute and registers it as an
 * action. It is not editable in place, and its display string is not available.
 */
using System;
using System.Linq.Expressions;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public class DriverActionViewModelAttribute : ViewModelAttribute<Action<IDriverOperations>>
    {
        public DriverActionViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, DriverActionAttribute attribute, IGroupViewModelAttribute parent, string name) : base(attributeUpdateStrategy, attribute, parent, name, ViewModelAttributeOptions.None)
        {
        }

        public DriverActionAttribute Attribute
        {
            // The cast throws InvalidCastException if the base model attribute is not a
            // DriverActionAttribute.
            get { return (DriverActionAttribute)ModelAttribute; }
        }

        public override object CurrentValueAsObject
        {
            get { return this.Attribute.CurrentValue; }
            // Writing a value that is not an Action<IDriverOperations> throws InvalidCastException
            // here; null passes the cast unchanged.
            set { UpdateAttribute(Attribute, (Action<IDriverOperations>)value); }
        }

        public override bool IsCellInlineEditable
        {
            get { return false; }
        }

        public override Type ValueType
        {
            get { return typeof(Action<IDriverOperations>); }
        }

        public override string DisplayString
        {
            // Any read of DisplayString throws, including reads from a binding.
            get { throw new NotImplementedException(); }
        }

        protected override void CreateViewModelAttributeActionList(IViewModelAttributeActionList viewModelAttributeActionList)
        {
            // The lambda reads CurrentValue each time it runs, so the action list always gets the
            // latest delegate.
            viewModelAttributeActionList.Add(this, () => Attribute.CurrentValue);
        }
    }
}
