// Stand-in for the host framework's default error strategy.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using NationalInstruments.Core;

    /// <summary>
    /// Error strategy built from the driver's and the instrument's exception translators; the message shown is the
    /// exception's own message.
    /// </summary>
    public sealed class InstrumentErrorStrategy : IInstrumentErrorStrategy
    {
        /// <summary>
        /// Initializes a new instance; either translator may be null.
        /// </summary>
        public InstrumentErrorStrategy(IExceptionTranslator driverExceptionTranslator, IDriverOperations driverOperations, IExceptionTranslator customExceptionTranslator)
        {
            this.DriverExceptionTranslator = driverExceptionTranslator;
            this.DriverOperations = driverOperations;
            this.CustomExceptionTranslator = customExceptionTranslator;
        }

        /// <summary>
        /// Gets the translator of driver exceptions.
        /// </summary>
        public IExceptionTranslator DriverExceptionTranslator { get; }

        /// <summary>
        /// Gets the driver operations that raised the errors.
        /// </summary>
        public IDriverOperations DriverOperations { get; }

        /// <summary>
        /// Gets the instrument's own translator.
        /// </summary>
        public IExceptionTranslator CustomExceptionTranslator { get; }

        /// <inheritdoc />
        public string GetErrorMessage(Exception exception)
        {
            return exception.Message;
        }
    }
}
