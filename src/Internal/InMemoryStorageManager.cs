/*
 * Keeps a single value in memory; Store overwrites it and Retrieve returns whatever was stored
 * last.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class InMemoryStorageManager<TStoredType> : IStorageManager<TStoredType>
    {
        public void Store(TStoredType storedValue)
        {
            this._storedValue = storedValue;
        }
        public TStoredType Retrieve()
        {
            return this._storedValue;
        }
        /// <summary>
        /// Holds the type's default value until Store is first called.
        /// </summary>
        private TStoredType _storedValue;
    }
}
