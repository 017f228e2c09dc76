using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// This is the analyzer instrument. It creates the memento, operations and view model that the
    /// base class wires together.
    /// </summary>
    internal sealed class Instrument : BaseInstrument<InstrumentMemento>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Instrument"/> class.
        /// </summary>
        /// <param name="parameters">Constructor parameters.</param>
        public Instrument(InstrumentConstructorParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Gets the display name for the Instrument.
        /// </summary>
        protected override string DisplayName => Strings.RFSigAn;

        /// <summary>
        /// Creates instrument ViewModel.
        /// </summary>
        /// <param name="host">Composition host.</param>
        /// <returns>The CreateInstrumentViewModel instance.</returns>
        public override IInstrumentViewModel CreateInstrumentViewModel(NationalInstruments.Composition.ICompositionHost host)
        {
            // Each call builds a new view model bound to this instrument, so every view gets its
            // own instance.
            return new InstrumentViewModel(this, host);
        }

        /// <summary>
        /// Creates the instrument memento.
        /// </summary>
        /// <param name="deviceManager">Device manager instance.</param>
        /// <param name="channelQueueManager">Channel queue manager instance.</param>
        /// <param name="driverAttributeFactory">Driver attribute factory.</param>
        /// <returns>The newly created memento instance.</returns>
        protected override InstrumentMemento CreateInstrumentMemento(IDeviceManager deviceManager, IChannelQueueManager channelQueueManager, IDriverAttributeFactory driverAttributeFactory)
        {
            // Preferred devices are looked up when the memento is built, so a memento keeps the
            // devices chosen at that moment.
            IEnumerable<IDeviceInformation> preferredDevices = GetPreferredDevices(deviceManager);
            return new InstrumentMemento(DisplayName, deviceManager, preferredDevices, channelQueueManager, driverAttributeFactory, DriverFactory.CreateNameValidator(), ModeManager, RepeatedAttributeSourceManager, this);
        }

        /// <summary>
        /// Creates the instrument operations for the composition.
        /// </summary>
        /// <param name="driverFactory">Driver factory instance.</param>
        /// <param name="driverOperations">Driver operation instance.</param>
        /// <param name="notificationCollection">Shared notification collection.</param>
        /// <returns>Returns the newly created instrument operation instance.</returns>
        protected override IInstrumentOperations<InstrumentMemento, IDriverOperations> CreateInstrumentOperations(InstrumentFramework.IDriverFactory driverFactory, IDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection)
        {
            // The instrument passes itself as the monitor-mode and connection-status observer, so
            // mode and connection changes come back to it.
            return new InstrumentOperations<InstrumentMemento>(driverFactory, driverOperations, notificationCollection, this, WorkSequencer)
            {
                MonitorModeChangeObserver = this,
                ConnectionStatusChangeObserver = this
            };
        }
    }
}
