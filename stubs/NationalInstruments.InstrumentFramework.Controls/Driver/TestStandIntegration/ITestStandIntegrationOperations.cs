// Stand-in for the host's operations an instrument offers to TestStand.
namespace NationalInstruments.InstrumentFramework.TestStandIntegration
{
    /// <summary>
    /// The operations an instrument offers to TestStand.
    /// </summary>
    public interface ITestStandIntegrationOperations
    {
    }
}
