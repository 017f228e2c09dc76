// Stand-in for the host framework's attribute that holds an action to run.
using System;
using NationalInstruments.InstrumentFramework.Document;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute whose value is an action, with what the instrument does around running it.
    /// </summary>
    public class ActionAttribute : Attribute<Action>
    {
        /// <summary>
        /// Creates an action attribute.
        /// </summary>
        public ActionAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, Action value, ActionBehavior actionBehavior)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            this.ActionBehavior = actionBehavior;
        }

        /// <summary>
        /// Gets what the instrument does around running the action.
        /// </summary>
        public ActionBehavior ActionBehavior { get; }

        /// <summary>
        /// Gets or sets the strategy that creates the action's custom visual.
        /// </summary>
        public BaseCustomVisualStrategy CustomVisualStrategy { get; set; }
    }
}
