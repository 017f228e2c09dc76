// Stand-in for the host framework's list of actions run when view-model attributes change.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds actions to run when model attributes, or those of view-model attributes, change.
    /// </summary>
    public interface IViewModelAttributeActionList
    {
        /// <summary>
        /// Runs the action when the view-model attribute's model attributes change.
        /// </summary>
        void Add(IViewModelAttribute viewModelAttribute, Action action);

        /// <summary>
        /// Runs the action when the model attribute changes.
        /// </summary>
        void Add(IAttribute attribute, Action action);

        /// <summary>
        /// Reports the named property changed when the view-model attribute's model attributes change.
        /// </summary>
        void Add<T>(IViewModelAttribute viewModelAttribute, Expression<Func<T>> property);

        /// <summary>
        /// Runs the actions of the entries whose model attributes are among the changed ones.
        /// </summary>
        void NotifyChangedAttributeObservers(IEnumerable<IAttribute> changedAttributes);
    }
}
