using System;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Provides the strategy for delivering custom visuals for the action view model attribute
    /// </summary>
    public class ActionAttributeCustomVisualStrategy
        : BaseActionAttributeCustomVisualStrategy
    {
        /// <summary>
        /// Instantiates a new instance
        /// </summary>
        /// <param name="actionAttribute">The view model attribute being provided custom visuals</param>
        public ActionAttributeCustomVisualStrategy(
            ActionAttribute actionAttribute)
            : this()
        {
            // A null attribute leaves ToExecute as null, not as the no-op set by the chained
            // constructor. The button handler then receives a null action.
            ToExecute = actionAttribute?.CurrentValue;
        }

        /// <summary>
        /// Instantiates a new instance
        /// </summary>
        public ActionAttributeCustomVisualStrategy()
        {
            // Starts as a no-op so a strategy made without an attribute can still run safely when
            // its button is clicked.
            ToExecute = () => { };
            CreateCustomVisual = CreateCustomVisualForActionAttribute;
        }

        /// <summary>
        /// Gets the method which creates the custom visuals for the action
        /// </summary>
        public override CreateCustomVisualDelegate CreateCustomVisual { get; }

        /// <summary>
        /// Gets the action which is to be executed
        /// </summary>
        public virtual Action ToExecute { get; private set; }

        /// <summary>
        /// Applies alignment settings to a custom action button
        /// </summary>
        /// <param name="button">The button to align</param>
        public static FrameworkElement AlignActionButton(System.Windows.Controls.Button button)
        {
            // Creates a throwaway instance only to reach the alignment logic from the base class.
            return new ActionAttributeCustomVisualStrategy().AlignCustomVisual(button);
        }

        private void CreateCustomVisualForActionAttribute(
            Action<FrameworkElement, GridLength> addCustomVisualAction,
            IInstrumentViewModel instrumentViewModel,
            IViewModelAttribute actionViewModelAttribute)
        {
            // The cast gives null for any attribute that is not an
            // Internal.ActionViewModelAttribute. The created action would then throw a null
            // reference exception when clicked.
            var actionCreator = CreateActionForViewModelAttribute(actionViewModelAttribute as Internal.ActionViewModelAttribute, instrumentViewModel);
            InitializeCustomVisualForActionViewModelAttribute(addCustomVisualAction, instrumentViewModel, actionViewModelAttribute, actionCreator);
        }

        private Action<object> CreateActionForViewModelAttribute(
            RFSigAn.Internal.ActionViewModelAttribute actionViewModelAttribute,
            IInstrumentViewModel instrumentViewModel)
        {
            // The strategy and ToExecute are looked up at click time rather than captured here. A
            // strategy replaced after the visual was built is therefore the one that runs.
            return (o) =>
            {
                // An attribute whose strategy is a different type does nothing when clicked.
                if (actionViewModelAttribute.Attribute.CustomVisualStrategy is ActionAttributeCustomVisualStrategy actionAttributeCustomVisualStrategy)
                {
                    var actionToPerform = actionAttributeCustomVisualStrategy.ToExecute;
                    // Any ActionBehavior value not listed below is silently ignored.
                    switch (actionViewModelAttribute.ActionBehavior)
                    {
                        case ActionBehavior.ExecuteThenRunOnce:
                            RunOnceAction(actionToPerform, instrumentViewModel.Instrument);
                            break;
                        case ActionBehavior.ExecuteThenResume:
                            ExecuteThenResumeAction(actionToPerform, instrumentViewModel.Instrument);
                            break;
                        case ActionBehavior.ExecuteImmediately:
                            ExecuteImmediatelyAction(actionToPerform, instrumentViewModel.Instrument);
                            break;
                        case ActionBehavior.UpdateThenStop:
                            UpdateThenStopAction(actionToPerform, instrumentViewModel.Instrument);
                            break;
                    }
                }
            };
        }
    }
}
