using System.Collections.Concurrent;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Stores a single value and gives it back on Retrieve.
    /// </summary>
    internal interface IStorageManager<TStoredType>
    {
        /// <summary>
        /// Stores the specified <typeparamref name="TStoredType"/>.
        /// </summary>
        /// <param name="storedValue"></param>
        void Store(TStoredType storedValue);

        /// <summary>
           /// Retrieves the stored <typeparamref name="TStoredType"/>.
           /// </summary>
        TStoredType Retrieve();
    }
}
