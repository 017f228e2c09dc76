// Stand-in for the host framework's instrument contract.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An instrument the host runs: its memento, notifications, start/stop and hardware updates.
    /// </summary>
    public interface IInstrument : IAttributeUpdateStrategy
    {
        /// <summary>
        /// Gets the memento the user edits.
        /// </summary>
        IInstrumentMemento Memento { get; }

        /// <summary>
        /// Gets the notifications of the instrument.
        /// </summary>
        IInstrumentNotificationCollection NotificationCollection { get; }

        /// <summary>
        /// Gets a value indicating whether <see cref="StartInstrument"/> would start the instrument.
        /// </summary>
        bool CanStartInstrument { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument is not acquiring.
        /// </summary>
        bool IsStopped { get; }

        /// <summary>
        /// Gets a value indicating whether a device of the instrument is offline.
        /// </summary>
        bool IsAnyDeviceOffline { get; }

        /// <summary>
        /// Creates the instrument's managers, mementos and operations and applies the configuration once; the host calls
        /// it once after the factory created the instrument.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Starts acquiring.
        /// </summary>
        void StartInstrument();

        /// <summary>
        /// Stops acquiring.
        /// </summary>
        void StopInstrument();

        /// <summary>
        /// Runs the action on the memento and applies the resulting changes to the hardware.
        /// </summary>
        void UpdateHardwareWithAction(IUpdateAction action);

        /// <summary>
        /// Runs one poll of the acquisition; the host calls it every poll interval while the instrument runs.
        /// </summary>
        void Poll();

        /// <summary>
        /// Stops the instrument and releases the hardware.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Registers an observer of the instrument's life cycle.
        /// </summary>
        void AddStateObserver(IInstrumentStateObserver observer);

        /// <summary>
        /// Unregisters an observer of the instrument's life cycle.
        /// </summary>
        void RemoveStateObserver(IInstrumentStateObserver observer);

        /// <summary>
        /// Registers an observer told which attributes an update changed.
        /// </summary>
        void AddAttributeObserver(IInstrumentAttributeObserver observer);

        /// <summary>
        /// Unregisters an observer of attribute changes.
        /// </summary>
        void RemoveAttributeObserver(IInstrumentAttributeObserver observer);
    }
}
