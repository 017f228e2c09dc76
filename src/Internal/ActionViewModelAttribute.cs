/*
 * Wraps an ActionAttribute as a view model attribute whose value is an Action delegate. Reads
 * return the model's current delegate, and writes cast the value and pass it to the base
 * UpdateAttribute.
 */
using System;
using System.Linq.Expressions;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public class ActionViewModelAttribute : ViewModelAttribute<Action>
    {
        public ActionViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, ActionAttribute attribute, IGroupViewModelAttribute parent, string name)
            : base(attributeUpdateStrategy, attribute, parent, name)
        {
        }

        public ActionAttribute Attribute
        {
            get
            {
                return (ActionAttribute)ModelAttribute;
            }
        }

        public ActionBehavior ActionBehavior
        {
            get
            {
                return ((ActionAttribute)ModelAttribute).ActionBehavior;
            }
        }

        public override object CurrentValueAsObject
        {
            get
            {
                return Attribute.CurrentValue;
            }
            set
            {
                // A value that is not an Action throws InvalidCastException here; null passes the
                // cast.
                UpdateAttribute(Attribute, (Action)value);
            }
        }

        public override bool IsCellInlineEditable
        {
            // Action cells are never edited inline in a grid.
            get { return false; }
        }

        public override Type ValueType
        {
            get { return typeof(Action); }
        }

        protected override void CreateViewModelAttributeActionList(IViewModelAttributeActionList viewModelAttributeActionList)
        {
            // Registers a lambda rather than the value, so the action list reads the attribute's
            // delegate when it uses it, not at registration.
            viewModelAttributeActionList.Add(this, () => Attribute.CurrentValue);
        }
    }
}
