// Stand-in for the host's exception for a call made in the wrong state.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Thrown when an object is used in a state that does not allow the call.
    /// </summary>
    public class InvalidStateException : InvalidOperationException
    {
        /// <summary>
        /// Creates the exception with <paramref name="message"/>.
        /// </summary>
        public InvalidStateException(string message)
            : base(message)
        {
        }
    }
}
