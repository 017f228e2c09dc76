// Stand-in for the host's usage event source (customer experience logging).
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Writes usage events through an <see cref="EventSource"/>.
    /// </summary>
    [EventSource(Name = "NationalInstruments-Core-Usage")]
    public sealed class CoreEventSource : EventSource
    {
        private CoreEventSource()
        {
        }

        /// <summary>
        /// The one event source of the process.
        /// </summary>
        public static CoreEventSource Log { get; } = new CoreEventSource();

        /// <summary>
        /// Writes a usage event with its data, written as "key=value" pairs.
        /// </summary>
        [NonEvent]
        public void LogUsage<TValue>(string key, IDictionary<string, TValue> data, string identifier)
        {
            this.Usage(key, string.Join(";", data.Select(pair => pair.Key + "=" + pair.Value)), identifier);
        }

        /// <summary>
        /// Writes a usage count event.
        /// </summary>
        [NonEvent]
        public void RecordUsageCount(string key)
        {
            this.UsageCount(key);
        }

        [Event(1)]
        private void Usage(string key, string data, string identifier)
        {
            this.WriteEvent(1, key, data, identifier);
        }

        [Event(2)]
        private void UsageCount(string key)
        {
            this.WriteEvent(2, key);
        }
    }
}
