using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Class used to manage tier two mementos and process memento requests.
    /// </summary>
    internal sealed class TierTwoMementoManager
    {
        private readonly Dictionary<string, ITierTwoMemento<object>> _tierTwoMementoes;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TierTwoMementoManager()
        {
            _tierTwoMementoes = new Dictionary<string, ITierTwoMemento<object>>();
        }
        /// <summary>
        /// Retrieve memento from the dictionary.
        /// </summary>
        /// <param name="key">Key to access the memento.</param>
        /// <returns>Retrieved memento.</returns>
        public ITierTwoMemento<object> RetrieveMemento(string key)
        {
            ITierTwoMemento<object> memento;
            // A missing key yields null instead of throwing.
            _tierTwoMementoes.TryGetValue(key, out memento);
            return memento;
        }

        /// <summary>
        /// Remove memento from the dictionary.
        /// </summary>
        /// <param name="key">Key to remove the memento with.</param>
        public void RemoveMemento(string key)
        {
            // Removing an absent key does nothing.
            _tierTwoMementoes.Remove(key);
        }

        /// <summary>
        /// Save memento into the dictionary.
        /// </summary>
        /// <param name="key">Key to access the memento with.</param>
        /// <param name="memento">Memento to save.</param>
        public void SaveMemento(string key, ITierTwoMemento<Object> memento)
        {
            // The indexer alone would overwrite an existing entry; a null key throws
            // ArgumentNullException here.
            _tierTwoMementoes.Remove(key);
            // Saving under an existing key replaces the earlier memento, so each key holds at most
            // one.
            _tierTwoMementoes[key] = memento;
        }
    }
}
