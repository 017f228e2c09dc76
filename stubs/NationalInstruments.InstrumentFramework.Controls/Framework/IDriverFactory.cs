// Stand-in for the host framework's driver factory contract, which the driver layer implements.
namespace NationalInstruments.InstrumentFramework
{
    using NationalInstruments.Core;

    /// <summary>
    /// Creates the driver-side objects of an instrument.
    /// </summary>
    public interface IDriverFactory
    {
        /// <summary>
        /// Gets the driver utility; it may offer session operations.
        /// </summary>
        object DriverUtility { get; }

        /// <summary>
        /// Gets the name of the driver.
        /// </summary>
        string GetDriverName();

        /// <summary>
        /// Creates the driver operations the instrument works with.
        /// </summary>
        IDriverOperations CreateDriverOperations();

        /// <summary>
        /// Creates the factory of driver attributes.
        /// </summary>
        IDriverAttributeFactory CreateDriverAttributeFactory();

        /// <summary>
        /// Creates the translator of driver exceptions.
        /// </summary>
        IExceptionTranslator CreateDriverExceptionTranslator();

        /// <summary>
        /// Creates the validator of channel names.
        /// </summary>
        INameValidator CreateNameValidator();
    }
}
