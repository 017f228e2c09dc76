// Stand-in for the host framework's instrument view model as the instrument panels see it.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Instrument view model members used by the instrument panels.
    /// </summary>
    public interface IInstrumentPanelsInstrumentViewModel
    {
        /// <summary>
        /// Raised when the host's active document changes.
        /// </summary>
        event EventHandler ActiveDocumentChangedEvent;

        /// <summary>
        /// Gets a value indicating whether the instrument can start.
        /// </summary>
        bool CanStartInstrument { get; }

        /// <summary>
        /// Registers an observer of the instrument's notifications.
        /// </summary>
        void AddNotificationObserver(IInstrumentNotificationCollectionObserver observer);

        /// <summary>
        /// Unregisters an observer of the instrument's notifications.
        /// </summary>
        void RemoveNotificationObserver(IInstrumentNotificationCollectionObserver observer);

        /// <summary>
        /// Asks the instrument to change between monitoring and controlling.
        /// </summary>
        void OnInstrumentModeChangeRequested();

        /// <summary>
        /// Builds the sections of the tier-one settings panel for the device of <paramref name="deviceCapabilities"/>.
        /// </summary>
        void CreateSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Gets the tier-two panels, by the key that tier-one sections and buttons open them with.
        /// </summary>
        IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation();

        /// <summary>
        /// Gets the buttons of the tier-one panel that open tier-two panels.
        /// </summary>
        IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources();
    }
}
