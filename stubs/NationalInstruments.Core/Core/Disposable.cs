// Stand-in for the host's disposable base class.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Base class that releases its managed resources once, on the first <see cref="Dispose"/>.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Releases the managed resources the first time it is called.
        /// </summary>
        public void Dispose()
        {
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
            this.DisposeManagedResources();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed resources of the derived class.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
        }
    }
}
