// Stand-in for the host framework's base of instrument operations that support monitoring and debugging.
namespace NationalInstruments.InstrumentFramework.Debug
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework.Converters;

    /// <summary>
    /// Runs the host's update cycle on a memento: statistics reset, pre-update, monitor mode change, configuration.
    /// </summary>
    /// <typeparam name="TMemento">The instrument memento type.</typeparam>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    public abstract class InstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
        where TMemento : IInstrumentMemento
        where TDriverOperations : InstrumentFramework.IDriverOperations
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        protected InstrumentOperations(IDriverFactory driverFactory, TDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection, IWorkSequencer workSequencer)
        {
            this.DriverOperations = driverOperations;
            this.NotificationCollection = notificationCollection;
            this.WorkSequencer = workSequencer;
            this.CreateSessionOperations(driverFactory, driverOperations);
        }

        /// <inheritdoc />
        public TDriverOperations DriverOperations { get; }

        /// <summary>
        /// Gets the notifications of the instrument.
        /// </summary>
        public IInstrumentNotificationCollection NotificationCollection { get; }

        /// <summary>
        /// Gets or sets the observer told after the monitor mode changed.
        /// </summary>
        public IMonitorModeChangeObserver MonitorModeChangeObserver { get; set; }

        /// <summary>
        /// Gets or sets the observer of device connection changes.
        /// </summary>
        public IConnectionStatusChangeObserver ConnectionStatusChangeObserver { get; set; }

        /// <summary>
        /// Gets a value indicating whether the hardware holds the configuration last applied.
        /// </summary>
        public bool Validated { get; private set; }

        /// <summary>
        /// Gets the sequencer of the instrument's background work.
        /// </summary>
        protected IWorkSequencer WorkSequencer { get; }

        /// <summary>
        /// Gets the message used when the device cannot be controlled in debug mode.
        /// </summary>
        protected abstract string DebugControlModeNotSupportedExceptionMessage { get; }

        /// <summary>
        /// Gets a value indicating whether the operations can monitor sessions on their own.
        /// </summary>
        protected abstract bool SupportsAutoMonitoring { get; }

        /// <summary>
        /// Applies the changes: resets statistics when the configuration is cleared, runs the pre-update, switches the
        /// monitor mode when it or the debug status changed, then configures the hardware.
        /// </summary>
        public void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation)
        {
            if (this.ShouldClearConfiguration(updateInformation))
            {
                this.ResetInstrumentStatistics(instrumentMemento);
            }

            this.PreUpdateInstrumentConfiguration(instrumentMemento, updateInformation);

            var changed = updateInformation.ChangedDriverAttributes;
            if (changed.Contains(instrumentMemento.MonitorMode) || changed.Contains(instrumentMemento.DebugStatus))
            {
                if (instrumentMemento.MonitorMode.CurrentValue.IsControlMode(instrumentMemento.DebugStatus.CurrentValue)
                    && this.DebugControlSupported(instrumentMemento).ErrorMessage != null)
                {
                    throw new InvalidOperationException(this.DebugControlModeNotSupportedExceptionMessage);
                }

                this.ChangeInstrumentMonitorMode(instrumentMemento, updateInformation);
                this.MonitorModeChangeObserver?.OnMonitorModeChanged(instrumentMemento.MonitorMode.CurrentValue);
            }

            this.UpdateInstrumentConfiguration(instrumentMemento, updateInformation, SessionType.Exclusive);
            this.Validated = true;
        }

        /// <inheritdoc />
        public abstract void UpdateImmediateAttributes(TMemento instrumentMemento, IEnumerable<IAttribute> changedImmediateDriverAttributes);

        /// <inheritdoc />
        public abstract void QueryConfiguration(TMemento instrumentMemento);

        /// <summary>
        /// Starts acquiring; the base resets the instrument statistics.
        /// </summary>
        public virtual void Start(TMemento instrumentMemento)
        {
            this.ResetInstrumentStatistics(instrumentMemento);
        }

        /// <summary>
        /// Stops acquiring; the base has nothing to stop.
        /// </summary>
        public virtual void Stop(TMemento instrumentMemento)
        {
        }

        /// <summary>
        /// Releases the hardware; the configuration is no longer valid afterwards.
        /// </summary>
        public virtual void Close(TMemento instrumentMemento)
        {
            this.InvalidateConfiguration();
        }

        /// <summary>
        /// Gets a value indicating whether the whole configuration must be applied again.
        /// </summary>
        public virtual bool ShouldClearConfiguration(IUpdateInformation updateInformation)
        {
            return this.DefaultShouldClearConfiguration(updateInformation);
        }

        /// <summary>
        /// Gets the driver configuration and its format, which the host saves with the panel.
        /// </summary>
        public void ExportConfiguration(out string configurationString, out string configurationFormatString)
        {
            configurationString = string.Empty;
            configurationFormatString = string.Empty;
            this.ExportDriverConfiguration(ref configurationString, ref configurationFormatString);
        }

        /// <summary>
        /// Marks the configuration of the hardware as no longer valid.
        /// </summary>
        public void InvalidateConfiguration()
        {
            this.Validated = false;
        }

        /// <summary>
        /// The host's rule: the configuration is cleared while it is not validated.
        /// </summary>
        protected bool DefaultShouldClearConfiguration(IUpdateInformation updateInformation)
        {
            return !this.Validated;
        }

        /// <summary>
        /// Resets the statistics kept over acquisitions.
        /// </summary>
        protected abstract void ResetInstrumentStatistics(TMemento instrumentMemento);

        /// <summary>
        /// Runs before each configuration update.
        /// </summary>
        protected abstract void PreUpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation);

        /// <summary>
        /// Creates the session operations for the driver.
        /// </summary>
        protected abstract ISessionOperations CreateSessionOperations(IDriverFactory driverFactory, InstrumentFramework.IDriverOperations driverOperation);

        /// <summary>
        /// Tells whether the device can be controlled in debug mode.
        /// </summary>
        protected abstract ValidationResult DebugControlSupported(TMemento instrumentMemento);

        /// <summary>
        /// Applies the changed attributes to the hardware.
        /// </summary>
        protected abstract void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType);

        /// <summary>
        /// Switches between standalone, monitoring and controlling.
        /// </summary>
        protected abstract void ChangeInstrumentMonitorMode(TMemento instrumentMemento, IUpdateInformation updateInformation);

        /// <summary>
        /// Gets the driver configuration for export.
        /// </summary>
        protected abstract void ExportDriverConfiguration(ref string configurationString, ref string configurationFormatString);
    }
}
