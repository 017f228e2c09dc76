// Stand-in for the host's identification of a device source a driver session is opened on.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Identifies a device source a driver session is opened on.
    /// </summary>
    public sealed class SourceIdentificationInformation
    {
        /// <summary>
        /// Creates the identification of a source on a device.
        /// </summary>
        public SourceIdentificationInformation(string deviceName, string source)
        {
            this.DeviceName = deviceName;
            this.Source = source;
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string DeviceName { get; }

        /// <summary>
        /// Gets the source on the device.
        /// </summary>
        public string Source { get; }
    }
}
