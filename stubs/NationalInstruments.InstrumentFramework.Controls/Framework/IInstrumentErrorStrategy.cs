// Stand-in for the host framework's error strategy of an instrument.
namespace NationalInstruments.InstrumentFramework
{
    using System;

    /// <summary>
    /// Decides what the user is told about a failed operation.
    /// </summary>
    public interface IInstrumentErrorStrategy
    {
        /// <summary>
        /// Gets the message shown for the exception.
        /// </summary>
        string GetErrorMessage(Exception exception);
    }
}
