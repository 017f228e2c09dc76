namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Holds a single stored value in memory. Each Store replaces the previous one, and Retrieve
    /// before any Store returns the default of the type.
    /// </summary>
    internal sealed class InMemoryStorageManager<TStoredType> : IStorageManager<TStoredType>
    {
        public void Store(TStoredType storedType)
        {
            this._storedType = storedType;
        }
        public TStoredType Retrieve()
        {
            return this._storedType;
        }
        private TStoredType _storedType;
    }
}
