// Stand-in for the host framework's lock that keeps hardware updates out while held.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Threading;

    /// <summary>
    /// Holds the update lock of an instrument until disposed; hardware updates lock the same object (its memento).
    /// </summary>
    public sealed class InstrumentUpdateLock : IDisposable
    {
        private readonly object _lockObject;

        /// <summary>
        /// Takes the update lock of the instrument.
        /// </summary>
        public InstrumentUpdateLock(IInstrument instrument)
        {
            this._lockObject = instrument.Memento;
            Monitor.Enter(this._lockObject);
        }

        /// <summary>
        /// Releases the lock.
        /// </summary>
        public void Dispose()
        {
            Monitor.Exit(this._lockObject);
        }
    }
}
