// Stand-in for the host's provider of an instrument's TestStand operations.
namespace NationalInstruments.InstrumentFramework.TestStandIntegration
{
    /// <summary>
    /// An object that provides TestStand operations.
    /// </summary>
    public interface ITestStandIntegrationOperationsProvider
    {
    }
}
