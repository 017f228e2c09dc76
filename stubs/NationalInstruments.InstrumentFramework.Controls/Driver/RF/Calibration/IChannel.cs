// Stand-in for the host's channel of an instrument: one device source the instrument uses.
using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// A channel of an instrument.
    /// </summary>
    public interface IChannel
    {
        /// <summary>
        /// Whether the channel's device is present.
        /// </summary>
        DevicePresence DevicePresence { get; }

        /// <summary>
        /// Returns the channel's attributes that the host keeps in step.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();
    }
}
