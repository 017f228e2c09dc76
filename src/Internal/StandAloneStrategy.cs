using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF.Calibration;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Strategy used while the instrument is neither monitoring nor controlling a debugged session:
    /// the instrument owns its driver session, opens it when needed and runs its own acquisitions.
    /// </summary>
    internal sealed class StandAloneStrategy : BaseControllerStrategy
    {
        public StandAloneStrategy(IDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection)
            : base(driverOperations, notificationCollection)
        {
        }

        /// <summary>
        /// The session is opened, if none is open yet, on the memento's server and channel sources
        /// before the channels and the active mode are configured on it.
        /// </summary>
        public override void UpdateConfiguration(IInstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            DriverOperations.InitializeSessionIfNecessaryForStandaloneMode(
                instrumentMemento.Server.CurrentValue,
                GetSourceIdentificationInformations(instrumentMemento),
                preferredSessionType,
                instrumentMemento.DataSourceAttribute.CurrentValue);
            base.UpdateConfiguration(instrumentMemento, updateInformation, preferredSessionType);
        }

        /// <summary>
        /// Results read from a monitored or debugged session do not belong to the instrument's own
        /// session, so they are cleared and the active mode reads its configuration back on the
        /// next query. The force-all-traces setting goes back to the update behavior it was created
        /// with, which the monitor and debug strategies change.
        /// </summary>
        public override void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento)
        {
            instrumentMemento.ActiveMode.ClearResults(false);
            instrumentMemento.ActiveMode.InvalidateConfiguration();
            instrumentMemento.ForceAllTracesEnabledAttribute.ModifyUpdateBehavior(UpdateBehavior.UserRequest);
        }

        /// <summary>
        /// One entry per channel: the channel's device, in the order of the active devices, and the
        /// source the channel uses on it.
        /// </summary>
        private static IEnumerable<SourceIdentificationInformation> GetSourceIdentificationInformations(IInstrumentMemento instrumentMemento)
        {
            return instrumentMemento.ActiveDevices
                .Zip(instrumentMemento.Channels.Cast<Channel>(), (deviceName, channel) => new SourceIdentificationInformation(deviceName, channel.Source.CurrentValue))
                .ToList();
        }
    }
}
