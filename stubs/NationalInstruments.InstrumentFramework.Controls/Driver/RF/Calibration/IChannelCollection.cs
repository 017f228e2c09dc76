// Stand-in for the host's collection of the channels of an instrument.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Holds the channels of an instrument.
    /// </summary>
    public interface IChannelCollection
    {
        /// <summary>
        /// The channels.
        /// </summary>
        IEnumerable<IChannel> Channels { get; }
    }
}
