// Stand-in for the host framework's factory of attribute action lists.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the lists of actions run when attributes change.
    /// </summary>
    public static class AttributeActionListFactory
    {
        /// <summary>
        /// Creates an empty model attribute action list.
        /// </summary>
        public static IModelAttributeActionList CreateModelAttributeActionList()
        {
            return new ModelAttributeActions(null);
        }

        /// <summary>
        /// Creates an empty model attribute action list that reports property changes through the callback.
        /// </summary>
        public static IModelAttributeActionList CreateModelAttributeActionList(Action<string> notifyPropertyChanged)
        {
            return new ModelAttributeActions(notifyPropertyChanged);
        }

        /// <summary>
        /// Creates an empty view-model attribute action list.
        /// </summary>
        public static IViewModelAttributeActionList CreateViewModelAttributeActionList()
        {
            return new ViewModelAttributeActions(null);
        }

        /// <summary>
        /// Creates an empty view-model attribute action list that reports property changes through the callback.
        /// </summary>
        public static IViewModelAttributeActionList CreateViewModelAttributeActionList(Action<string> notifyPropertyChanged)
        {
            return new ViewModelAttributeActions(notifyPropertyChanged);
        }
    }
}
