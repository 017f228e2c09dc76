// Stand-in for the host framework's base lexicon that names and moves configuration values.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Moves attribute values, strings and channel configurations between the instrument and JSON.
    /// </summary>
    public abstract class BaseConfigurationLexicon : IConfigurationLexicon
    {
        /// <summary>
        /// Gets the category of instrument the configuration belongs to.
        /// </summary>
        public abstract string InstrumentCategory { get; }

        /// <inheritdoc/>
        public string Channels => "Channels";

        /// <summary>
        /// Gets the key of a value formatter's identifier.
        /// </summary>
        public string FormatterIdentifier => "FormatterIdentifier";

        /// <inheritdoc/>
        public void ExchangeConfiguration(JContainer container, string key, IAttribute attribute, bool export)
        {
            if (!(attribute is IBoxedValueAttribute valueAttribute))
            {
                return;
            }

            if (export)
            {
                var value = valueAttribute.BoxedValue;
                container[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
            else if (container[key] is JToken token)
            {
                valueAttribute.BoxedValue = token.Type == JTokenType.Null ? null : token.ToObject(valueAttribute.BoxedValueType);
            }
        }

        /// <inheritdoc/>
        public void ExchangeConfiguration(JContainer container, string key, ref string value, bool export)
        {
            if (export)
            {
                container[key] = value;
            }
            else if (container[key] is JToken token)
            {
                value = (string)token;
            }
        }

        /// <inheritdoc/>
        public void ExchangeConfiguration<TChannel>(JContainer container, string key, IList<TChannel> channels, bool export, IChannelQueueManager channelQueueManager)
        {
            if (export)
            {
                var channelArray = new JArray();
                foreach (var channel in channels)
                {
                    var channelObject = new JObject();
                    (channel as IConfigurationExchange)?.ExchangeConfiguration(this, channelObject, true);
                    channelArray.Add(channelObject);
                }

                container[key] = channelArray;
            }
            else if (container[key] is JArray channelArray)
            {
                for (var index = 0; index < Math.Min(channelArray.Count, channels.Count); index++)
                {
                    if (channelArray[index] is JObject channelObject)
                    {
                        (channels[index] as IConfigurationExchange)?.ExchangeConfiguration(this, channelObject, false);
                    }
                }
            }
        }
    }
}
