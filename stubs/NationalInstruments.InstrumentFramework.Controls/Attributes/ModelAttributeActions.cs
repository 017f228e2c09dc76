// Stand-in for the host framework's list of actions run when model attributes change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds attributes with the actions to run when they change.
    /// </summary>
    internal sealed class ModelAttributeActions : IModelAttributeActionList
    {
        private readonly List<KeyValuePair<IAttribute, Action>> entries = new List<KeyValuePair<IAttribute, Action>>();
        private readonly Action<string> notifyPropertyChanged;

        /// <summary>
        /// Creates a list that, after running actions, reports that all properties changed through the given callback, if any.
        /// </summary>
        public ModelAttributeActions(Action<string> notifyPropertyChanged)
        {
            this.notifyPropertyChanged = notifyPropertyChanged;
        }

        /// <inheritdoc/>
        public void Add(IAttribute attribute, Action action)
        {
            this.entries.Add(new KeyValuePair<IAttribute, Action>(attribute, action));
        }

        /// <inheritdoc/>
        public void Clear()
        {
            this.entries.Clear();
        }

        /// <inheritdoc/>
        public void NotifyChangedAttributeObservers(IEnumerable<IAttribute> changedAttributes)
        {
            var changed = new HashSet<IAttribute>(changedAttributes);
            var ran = false;
            foreach (var entry in this.entries.ToList())
            {
                if (changed.Contains(entry.Key))
                {
                    entry.Value();
                    ran = true;
                }
            }

            if (ran)
            {
                this.notifyPropertyChanged?.Invoke(string.Empty);
            }
        }
    }
}
