using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Driver factory for RFSigAn.
    /// </summary>
    public interface IDriverFactory : INI.IDriverFactory
    {
        /// <summary>
        /// Initializes the factory for the given server.
        /// </summary>
        /// <param name="server">The device server identifier.</param>
        void Initialize(GrpcDeviceServerIdentifier server);
    }
}
