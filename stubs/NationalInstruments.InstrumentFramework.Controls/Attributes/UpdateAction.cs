// Stand-in for the host framework's update action that wraps a delegate.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Runs the delegate it is given, then the completion, if any.
    /// </summary>
    public class UpdateAction : IUpdateAction
    {
        private readonly Action action;
        private readonly Action completion;

        /// <summary>
        /// Creates an update action with the default behavior.
        /// </summary>
        public UpdateAction(Action action)
            : this(action, null, UpdateBehavior.Default)
        {
        }

        /// <summary>
        /// Creates an update action with the given behavior.
        /// </summary>
        public UpdateAction(Action action, UpdateBehavior updateBehavior)
            : this(action, null, updateBehavior)
        {
        }

        /// <summary>
        /// Creates an update action with a completion and the default behavior.
        /// </summary>
        public UpdateAction(Action action, Action completion)
            : this(action, completion, UpdateBehavior.Default)
        {
        }

        /// <summary>
        /// Creates an update action with a completion and the given behavior.
        /// </summary>
        public UpdateAction(Action action, Action completion, UpdateBehavior updateBehavior)
        {
            this.action = action;
            this.completion = completion;
            this.UpdateBehavior = updateBehavior;
        }

        /// <inheritdoc/>
        public UpdateBehavior UpdateBehavior { get; }

        /// <inheritdoc/>
        public void Execute()
        {
            this.action?.Invoke();
            this.completion?.Invoke();
        }
    }
}
