// Stand-in for the host's pin and site configuration of a channel that uses no pin map.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The pin and site configuration of a channel that uses no pin map; it holds nothing.
    /// </summary>
    public sealed class NoopPinSiteConfiguration : IPinSiteConfiguration
    {
        /// <inheritdoc/>
        public IPinSiteConfiguration Duplicate()
        {
            return new NoopPinSiteConfiguration();
        }
    }
}
