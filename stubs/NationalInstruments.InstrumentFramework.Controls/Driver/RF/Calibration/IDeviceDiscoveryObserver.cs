// Stand-in for the host's observer of channels added, removed or moved to another device.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Is told when device discovery changes the channels.
    /// </summary>
    public interface IDeviceDiscoveryObserver
    {
        /// <summary>
        /// Called after channels were added.
        /// </summary>
        void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation);

        /// <summary>
        /// Called after channels were removed.
        /// </summary>
        void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation);

        /// <summary>
        /// Called after channels were linked from device <paramref name="oldDeviceName"/> to <paramref name="newDeviceName"/>.
        /// </summary>
        void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName);
    }
}
