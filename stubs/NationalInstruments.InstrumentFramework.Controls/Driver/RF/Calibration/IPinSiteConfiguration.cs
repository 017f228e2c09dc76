// Stand-in for the host's pin and site configuration of a hardware channel.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The pin and site configuration of a hardware channel.
    /// </summary>
    public interface IPinSiteConfiguration
    {
        /// <summary>
        /// Returns a copy of the configuration.
        /// </summary>
        IPinSiteConfiguration Duplicate();
    }
}
