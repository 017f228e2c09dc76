// Stand-in for the host's TestStand operations of an instrument that does not support TestStand.
namespace NationalInstruments.InstrumentFramework.TestStandIntegration
{
    /// <summary>
    /// The TestStand operations of an instrument whose driver does not support TestStand; it offers none.
    /// </summary>
    public sealed class UnsupportedTestStandIntegrationOperations : ITestStandIntegrationOperations
    {
        /// <summary>
        /// Creates the operations of the instrument with <paramref name="memento"/> and its driver.
        /// </summary>
        /// <param name="memento">The instrument's memento.</param>
        /// <param name="driverOperations">The driver's operations.</param>
        /// <param name="driverName">The driver's name.</param>
        public UnsupportedTestStandIntegrationOperations(IInstrumentMemento memento, IDriverOperations driverOperations, string driverName)
        {
        }
    }
}
