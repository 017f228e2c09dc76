// Stand-in for the host's UI dispatcher; runs the callbacks it is given on the calling thread.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// The dispatcher of the user interface. Here a callback runs on the thread that invokes it, so
    /// the dispatcher needs no WPF.
    /// </summary>
    public sealed class PlatformDispatcher
    {
        private PlatformDispatcher()
        {
        }

        /// <summary>
        /// The user interface dispatcher.
        /// </summary>
        public static PlatformDispatcher UIDispatcher { get; } = new PlatformDispatcher();

        /// <summary>
        /// The object that runs callbacks; the dispatcher itself.
        /// </summary>
        public PlatformDispatcher Dispatcher => this;

        /// <summary>
        /// Runs <paramref name="callback"/> and returns its result.
        /// </summary>
        public T Invoke<T>(Func<T> callback)
        {
            return callback();
        }
    }
}
