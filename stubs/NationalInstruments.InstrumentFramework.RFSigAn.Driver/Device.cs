// Stand-in for a device on a device server as the driver layer's sessions share it: every session opened on the same
// server and device reaches the one device, which keeps the last acquisition completed on it for sessions that monitor.
using System.Collections.Concurrent;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A device that the sessions opened on it share.
    /// </summary>
    internal sealed class Device
    {
        private static readonly ConcurrentDictionary<string, Device> Devices = new ConcurrentDictionary<string, Device>();

        /// <summary>
        /// Gets the last acquisition completed on the device by any session, or null when there is none.
        /// </summary>
        public Acquisition LastAcquisition { get; private set; }

        /// <summary>
        /// Gets the device named <paramref name="deviceName"/> on the server, the same one for every session.
        /// </summary>
        public static Device Open(GrpcDeviceServerIdentifier server, string deviceName)
        {
            return Devices.GetOrAdd(server?.Address + "/" + deviceName, _ => new Device());
        }

        /// <summary>
        /// Keeps the acquisition as the last one completed on the device.
        /// </summary>
        public void Complete(Acquisition acquisition)
        {
            this.LastAcquisition = acquisition;
        }
    }
}
