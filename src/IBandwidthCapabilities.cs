namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Describes bandwidth related capabilities of a device.
    /// </summary>
    public interface IBandwidthCapabilities
    {
        /// <summary>
        /// Is IF filter bandwidth configurable?
        /// </summary>
        bool IFFilterBandwidthSupported { get; }
    }
}
