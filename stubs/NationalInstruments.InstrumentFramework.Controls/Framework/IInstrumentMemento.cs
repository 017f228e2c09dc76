// Stand-in for the host framework's instrument memento contract.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// The configuration of an instrument as the host sees it.
    /// </summary>
    public interface IInstrumentMemento
    {
        /// <summary>
        /// Gets the attribute that tells whether the user may interact with the instrument.
        /// </summary>
        IBooleanAttribute IsInteractionEnabled { get; }

        /// <summary>
        /// Gets the monitor mode attribute.
        /// </summary>
        IEnumAttribute<MonitorMode> MonitorMode { get; }

        /// <summary>
        /// Gets the debug status attribute.
        /// </summary>
        IEnumAttribute<DebugStatus> DebugStatus { get; }

        /// <summary>
        /// Gets the attribute naming the device server.
        /// </summary>
        IEnumAttribute<GrpcDeviceServerIdentifier> Server { get; }

        /// <summary>
        /// Gets the names of the devices the instrument uses.
        /// </summary>
        IEnumerable<string> ActiveDevices { get; }

        /// <summary>
        /// Gets the pin map service.
        /// </summary>
        IPinMapService PinMapService { get; }

        /// <summary>
        /// Called when the user asks to switch between monitoring and controlling.
        /// </summary>
        void OnMonitorModeChangeRequested();
    }
}
