using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// File version mismatch exception
    /// </summary>
    public class FileVersionMismatchException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileVersionMismatchException"/> class.
        /// </summary>
        public FileVersionMismatchException()
        {
            // Empty constructor.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileVersionMismatchException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        public FileVersionMismatchException(string message) : base(message)
        {
            // Empty constructor.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileVersionMismatchException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner exception.</param>
        public FileVersionMismatchException(string message, Exception innerException) : base(message, innerException)
        {
            // Empty constructor.
        }
    }
}
