// Stand-in for the host framework's default error strategy.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using NationalInstruments.Core;

    /// <summary>
    /// Error strategy built from the driver's and the instrument's exception translators; the message shown is the
    /// exception's own message, since the translators have no members here.
    /// </summary>
    public sealed class InstrumentErrorStrategy : IInstrumentErrorStrategy
    {
        /// <summary>
        /// Initializes a new instance; either translator may be null.
        /// </summary>
        public InstrumentErrorStrategy(IExceptionTranslator driverExceptionTranslator, IDriverOperations driverOperations, IExceptionTranslator customExceptionTranslator)
        {
        }

        /// <inheritdoc />
        public string GetErrorMessage(Exception exception)
        {
            return exception.Message;
        }
    }
}
