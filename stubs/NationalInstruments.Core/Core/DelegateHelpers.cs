// Stand-in for the host's delegate helpers.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Helpers for calling delegates.
    /// </summary>
    public static class DelegateHelpers
    {
        /// <summary>
        /// Calls <paramref name="action"/> when it is not null.
        /// </summary>
        public static void InvokeIfNotNull(Action action)
        {
            action?.Invoke();
        }
    }
}
