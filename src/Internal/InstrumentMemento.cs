using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The analyzer's memento. The host creates two of them from the same arguments: the one the
    /// user edits and the one the driver is configured from. The modes, the monitor mode settings,
    /// the data capture and data source settings and the channels all come from
    /// <see cref="BaseInstrumentMemento"/>.
    /// </summary>
    internal sealed class InstrumentMemento : BaseInstrumentMemento
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentMemento"/> class. The device
        /// capabilities come from the first of <paramref name="devices"/>, and the default mode of
        /// that device is added and made active.
        /// </summary>
        /// <param name="displayName">The display name of the instrument.</param>
        /// <param name="deviceManager">The device manager.</param>
        /// <param name="devices">The devices the instrument uses; the first one supplies the capabilities.</param>
        /// <param name="channelQueueManager">The channel queue manager.</param>
        /// <param name="driverAttributeFactory">The driver attribute factory.</param>
        /// <param name="nameValidator">The channel name validator.</param>
        /// <param name="modeManager">The manager that adds, removes and changes modes at run time.</param>
        /// <param name="repeatedAttributeSourceManager">The manager of repeated attribute groups.</param>
        /// <param name="instrumentServices">The services of the instrument.</param>
        public InstrumentMemento(
            string displayName,
            IDeviceManager deviceManager,
            IEnumerable<IDeviceInformation> devices,
            IChannelQueueManager channelQueueManager,
            IDriverAttributeFactory driverAttributeFactory,
            INameValidator nameValidator,
            IModeManager modeManager,
            IRepeatedAttributeSourceManager repeatedAttributeSourceManager,
            IQueryService instrumentServices)
            : base(displayName, deviceManager, devices, channelQueueManager, driverAttributeFactory, nameValidator, modeManager, repeatedAttributeSourceManager, instrumentServices)
        {
        }
    }
}
