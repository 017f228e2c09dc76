using System;
using System.Runtime.Serialization;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Thrown when the debugged session is in a state the debug controller does not support and
    /// the user declined to change it; the memento has already been put back into monitor mode.
    /// </summary>
    [Serializable]
    internal sealed class DebugControllerModeNotSupportedException : InstrumentFrameworkException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugControllerModeNotSupportedException"/> class
        /// with the message that debug control is not supported.
        /// </summary>
        public DebugControllerModeNotSupportedException()
            : base(Strings.DebugControlModeNotSupportedExceptionMessage)
        {
        }

        /// <summary>
        /// Serialization constructor, used when a serialized instance of this exception is rebuilt.
        /// </summary>
        private DebugControllerModeNotSupportedException(
            SerializationInfo serializationInfo, StreamingContext streamingContext) : base(
            serializationInfo, streamingContext)
        {
        }
    }
}
