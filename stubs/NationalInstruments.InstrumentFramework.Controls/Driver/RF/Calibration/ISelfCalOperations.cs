// Stand-in for the host's self-calibration operations of a driver.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The self-calibration operations a driver offers.
    /// </summary>
    public interface ISelfCalOperations
    {
    }
}
