using System;
using System.Runtime.Serialization;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This exception indicates to invalidate all instruments configurations
    /// because no error event was captured while device execution is complete.
    /// </summary>
    [Serializable]
    public sealed class InvalidateConfigurationOnNoErrorException : InstrumentFrameworkException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidateConfigurationOnNoErrorException"/> class.
        /// </summary>
        public InvalidateConfigurationOnNoErrorException()
        {
            // Default Constructor
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidateConfigurationOnNoErrorException"/> class.
        /// </summary>
        /// <param name="message">Message describing the exception.</param>
        public InvalidateConfigurationOnNoErrorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidateConfigurationOnNoErrorException"/> class.
        /// </summary>
        /// <param name="message">Message describing the exception.</param>
        /// <param name="innerException">The underlying exception.</param>
        public InvalidateConfigurationOnNoErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    
        /// <summary>
        /// Serialization constructor, used when a serialized instance of this exception is rebuilt.
        /// It is private because the class is sealed. Without it, deserializing through the base
        /// serialization path fails, since the exception is marked Serializable.
        /// </summary>
        private InvalidateConfigurationOnNoErrorException(
            SerializationInfo serializationInfo, StreamingContext streamingContext) : base(
            serializationInfo, streamingContext)
        {
        }
    }
}
