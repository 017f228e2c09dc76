// Stand-in for the host framework's interface of objects that save and load their configuration.
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Saves its configuration into, or loads it from, a JSON container.
    /// </summary>
    public interface IConfigurationExchange
    {
        /// <summary>
        /// Writes the configuration into the container when exporting, reads it from the container otherwise.
        /// </summary>
        void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);
    }
}
