using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Adds, removes and switches modes in the instrument memento and notifies mode collection
    /// observers.
    /// </summary>
    internal interface IModeManager : IAttributeSourceManager
    {
        /// <summary>
        /// Gets a value indicating whether the instrument is waiting to be updated due to a change in the instrument memento. The instrument must be reinitialized to updated to match the instrument memento.
        /// </summary>
        bool PendingUpdate { get; }

        /// <summary>
        /// Add a new mode to instrument memento.
        /// </summary>
        /// <param name="modeToAdd">The name of the new mode.</param>
        /// <param name="sfpOnlyAttributesExchangeConfiguration">An optional sfp-only attribute exchange configuration to be applied to the newly created mode.</param>
        void AddMode(string modeToAdd, string sfpOnlyAttributesExchangeConfiguration = "");

        /// <summary>
        /// Remove a mode from instrument memento.
        /// </summary>
        /// <param name="modeToRemove">Mode name to remove.</param>
        void RemoveMode(string modeToRemove);

        /// <summary>
        /// Change the active mode.
        /// </summary>
        /// <param name="newActiveMode">The name of the new active mode.</param>
        void ChangeMode(string newActiveMode);

        /// <summary>
        /// Obtains attribute source verification lock.
        /// </summary>
        /// <param name="source">The Attribute Source</param>
        /// <returns>Return the type <see cref="IDisposable" />.</returns>
        IDisposable ObtainAttributeSourceVerifyLock(IAttributeSource source);

        /// <summary>
        /// Adds the model collection observer.
        /// </summary>
        /// <param name="attributeSourceObserver">The model collection observer.</param>
        void AddModeCollectionObserver(IAttributeSourceObserver attributeSourceObserver);

        /// <summary>
        /// Removes the specified model collection observer.
        /// </summary>
        /// <param name="attributeSourceObserver">The mode collection observer.</param>
        void RemoveModeCollectionObserver(IAttributeSourceObserver attributeSourceObserver);
    }
}
