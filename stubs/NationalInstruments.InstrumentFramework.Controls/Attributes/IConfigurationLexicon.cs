// Stand-in for the host framework's lexicon that names and moves configuration values.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Gives the keys of a saved configuration and moves values between it and the instrument.
    /// </summary>
    public interface IConfigurationLexicon
    {
        /// <summary>
        /// Gets the key of the channels.
        /// </summary>
        string Channels { get; }

        /// <summary>
        /// Writes the attribute's value under the key when exporting; reads it back otherwise, if the key is present.
        /// </summary>
        void ExchangeConfiguration(JContainer container, string key, IAttribute attribute, bool export);

        /// <summary>
        /// Writes the string under the key when exporting; reads it back otherwise, if the key is present.
        /// </summary>
        void ExchangeConfiguration(JContainer container, string key, ref string value, bool export);

        /// <summary>
        /// Writes the channels' configurations as an array under the key when exporting; reads them back otherwise.
        /// </summary>
        void ExchangeConfiguration<TChannel>(JContainer container, string key, IList<TChannel> channels, bool export, IChannelQueueManager channelQueueManager);
    }
}
