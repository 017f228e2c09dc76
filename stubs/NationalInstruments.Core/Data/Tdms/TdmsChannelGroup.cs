// Stand-in for the host TDMS library's channel group.
using System.Collections.Generic;

namespace NationalInstruments.Tdms
{
    /// <summary>
    /// A named group of channels in a TDMS file.
    /// </summary>
    public sealed class TdmsChannelGroup
    {
        internal TdmsChannelGroup(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        internal string Name { get; }

        /// <summary>
        /// Gets the channels in the order they were added.
        /// </summary>
        internal List<TdmsChannel> Channels { get; } = new List<TdmsChannel>();

        /// <summary>
        /// Adds a channel to the group.
        /// </summary>
        public TdmsChannel AddChannel(string name, TdmsDataType dataType)
        {
            var channel = new TdmsChannel(name, dataType);
            this.Channels.Add(channel);
            return channel;
        }
    }
}
