// Stand-in for the host's amplitude capabilities of a device.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The amplitude capabilities of a device.
    /// </summary>
    public interface IAmplitudeCapabilities
    {
    }
}
