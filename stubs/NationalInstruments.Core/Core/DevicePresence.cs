// Stand-in for the host's device presence: whether a device is there or simulated.
namespace NationalInstruments.Core
{
    /// <summary>
    /// Whether a device is present.
    /// </summary>
    public enum DevicePresence
    {
        /// <summary>
        /// The device is connected and can be used.
        /// </summary>
        Available,

        /// <summary>
        /// The device is simulated.
        /// </summary>
        Simulated
    }
}
