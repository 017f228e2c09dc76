// Stand-in for the host framework's exception for unreadable input files.
namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    using System;

    /// <summary>
    /// Thrown when a file or clipboard content cannot be read as expected.
    /// </summary>
    public class InvalidFileException : Exception
    {
        /// <summary>
        /// Initializes a new instance with a message.
        /// </summary>
        public InvalidFileException(string message)
            : base(message)
        {
        }
    }
}
