// Stand-in for the host's disposable that runs an action.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Runs an action each time it is disposed.
    /// </summary>
    public sealed class DisposeAction : IDisposable
    {
        private readonly Action _action;

        /// <summary>
        /// Creates a disposable that runs <paramref name="action"/> on <see cref="Dispose"/>.
        /// </summary>
        public DisposeAction(Action action)
        {
            this._action = action;
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        public void Dispose()
        {
            this._action();
        }
    }
}
