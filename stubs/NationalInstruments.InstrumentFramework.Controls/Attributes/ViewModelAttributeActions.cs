// Stand-in for the host framework's list of actions run when view-model attributes change.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds view-model attributes and model attributes with the actions to run when those model attributes change.
    /// </summary>
    internal sealed class ViewModelAttributeActions : IViewModelAttributeActionList
    {
        private readonly List<KeyValuePair<Func<ISet<IAttribute>, bool>, Action>> entries = new List<KeyValuePair<Func<ISet<IAttribute>, bool>, Action>>();
        private readonly Action<string> notifyPropertyChanged;

        /// <summary>
        /// Creates a list that reports property changes through the given callback, if any.
        /// </summary>
        public ViewModelAttributeActions(Action<string> notifyPropertyChanged)
        {
            this.notifyPropertyChanged = notifyPropertyChanged;
        }

        /// <inheritdoc/>
        public void Add(IViewModelAttribute viewModelAttribute, Action action)
        {
            this.entries.Add(new KeyValuePair<Func<ISet<IAttribute>, bool>, Action>(changed => viewModelAttribute.GetModelAttributes().Any(changed.Contains), action));
        }

        /// <inheritdoc/>
        public void Add(IAttribute attribute, Action action)
        {
            this.entries.Add(new KeyValuePair<Func<ISet<IAttribute>, bool>, Action>(changed => changed.Contains(attribute), action));
        }

        /// <inheritdoc/>
        public void Add<T>(IViewModelAttribute viewModelAttribute, Expression<Func<T>> property)
        {
            var propertyName = (property.Body as MemberExpression)?.Member.Name ?? string.Empty;
            this.Add(viewModelAttribute, () => this.notifyPropertyChanged?.Invoke(propertyName));
        }

        /// <inheritdoc/>
        public void NotifyChangedAttributeObservers(IEnumerable<IAttribute> changedAttributes)
        {
            var changed = new HashSet<IAttribute>(changedAttributes);
            // In the host the actions run on the view's thread, after the command that changed the attributes returned.
            var context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(_ => this.RunActions(changed), null);
            }
            else
            {
                this.RunActions(changed);
            }
        }

        /// <summary>
        /// Runs the actions of the entries that the changed attributes concern.
        /// </summary>
        private void RunActions(ISet<IAttribute> changed)
        {
            foreach (var entry in this.entries.ToList())
            {
                if (entry.Key(changed))
                {
                    entry.Value();
                }
            }
        }
    }
}
