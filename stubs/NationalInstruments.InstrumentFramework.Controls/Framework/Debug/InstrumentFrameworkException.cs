// Stand-in for the host framework's base exception.
namespace NationalInstruments.InstrumentFramework.Debug
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the exceptions the instrument framework knows.
    /// </summary>
    [Serializable]
    public abstract class InstrumentFrameworkException : Exception
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        protected InstrumentFrameworkException()
        {
        }

        /// <summary>
        /// Initializes a new instance with a message.
        /// </summary>
        protected InstrumentFrameworkException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance with a message and an inner exception.
        /// </summary>
        protected InstrumentFrameworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance from serialized data.
        /// </summary>
#pragma warning disable SYSLIB0051
        protected InstrumentFrameworkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
#pragma warning restore SYSLIB0051
    }
}
