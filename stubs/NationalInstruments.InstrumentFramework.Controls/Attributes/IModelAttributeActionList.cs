// Stand-in for the host framework's list of actions run when model attributes change.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds actions to run when model attributes change.
    /// </summary>
    public interface IModelAttributeActionList
    {
        /// <summary>
        /// Runs the action when the attribute changes.
        /// </summary>
        void Add(IAttribute attribute, Action action);

        /// <summary>
        /// Removes all entries.
        /// </summary>
        void Clear();

        /// <summary>
        /// Runs the actions of the changed attributes.
        /// </summary>
        void NotifyChangedAttributeObservers(IEnumerable<IAttribute> changedAttributes);
    }
}
