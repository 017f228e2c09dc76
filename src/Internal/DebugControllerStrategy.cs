/*
 * Takes debug control of the instrument. When monitor mode changes, it reads the driver's session
 * configuration and asks a DebugSessionValidator which unsupported states hold. If any hold, the
 * user is prompted: accepting applies the matching corrections, declining throws. The chosen mode
 * is then loaded and pushed to the driver, the revert configuration is saved, and force-all-traces
 * is reapplied. _modeToActivateOnTakingControl is shared between ChangeInstrumentMonitorMode and
 * the corrector callbacks, so it is seeded before validation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class DebugControllerStrategy : BaseControllerStrategy
    {
        /// <summary>
        /// Built once with four checker/corrector pairs. It keeps the states found by its last
        /// ValidateSession call, which PromptAndCorrectSession then acts on, so the two calls must
        /// stay paired in that order.
        /// </summary>
        private readonly DebugSessionValidator _debugSessionValidator;
        /// <summary>
        /// The mode ChangeInstrumentMonitorMode finally activates. It starts as the session's
        /// active signal mode and may be replaced by a corrector, for example with
        /// instrumentMemento.DefaultMode.
        /// </summary>
        private string _modeToActivateOnTakingControl;

        public DebugControllerStrategy(IDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection) : base(driverOperations, notificationCollection)
        {
            _debugSessionValidator = CreateDebugSessionValidator();
        }

        public override void UpdateConfiguration(IInstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            // A changed force-all-traces value reaches the driver before the base update runs; if
            // that attribute is not among the changed ones, nothing extra is sent.
            ConfigureForceAllTracesEnabledIfChanged(instrumentMemento, DriverOperations, updateInformation.ChangedDriverAttributes);
            base.UpdateConfiguration(instrumentMemento, updateInformation, preferredSessionType);
        }

        public override void UpdateImmediateAttributes(IInstrumentMemento instrumentMemento, IEnumerable<IAttribute> changedAttributes)
        {
            ConfigureForceAllTracesEnabledIfChanged(instrumentMemento, DriverOperations, changedAttributes);
            base.UpdateImmediateAttributes(instrumentMemento, changedAttributes);
        }

        public override void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento)
        {
            var sessionConfiguration = DriverOperations.GetSessionConfiguration();
            // Seeded before validation because EnableDefaultModeWithDefaultSignal may overwrite it
            // during correction; whatever value is left is what UpdateMode receives.
            _modeToActivateOnTakingControl = sessionConfiguration.ActiveSignalModeName;

            // If the session is valid we can skip right to getting control.
            // If not, ask the user for permission to configure and then show them the invalid state.
            if (!_debugSessionValidator.ValidateSession(instrumentMemento, DriverOperations, sessionConfiguration))
            {
                // Correctors run in registration order. For example, an incomplete acquisition
                // plus an unsupported mode first aborts in the default mode, then makes the
                // default mode the one to activate.
                var userGrantedPermissionToModifySessionState = _debugSessionValidator.PromptAndCorrectSession(instrumentMemento, sessionConfiguration, DriverOperations);
                if (!userGrantedPermissionToModifySessionState)
                {
                    // This throws DebugControllerModeNotSupportedException, so declining skips
                    // everything below.
                    SwitchBackToMonitorMode(instrumentMemento);
                }
            }

            // Pairs the LoadedModeNames read before correction with the possibly corrected mode;
            // UpdateLoadedModes adds that mode if it is missing.
            UpdateMode(instrumentMemento, DriverOperations, sessionConfiguration.LoadedModeNames, _modeToActivateOnTakingControl);

            // save off the revert configuration
            instrumentMemento.RevertConfiguration.Save(this);
            // After the revert state is saved, the attribute returns to default update behavior
            // and its current value is written so the driver matches the memento.
            instrumentMemento.ForceAllTracesEnabledAttribute.ModifyUpdateBehavior(UpdateBehavior.Default);
            DriverOperations.ConfigureForceAllTracesEnabled(instrumentMemento.ForceAllTracesEnabledAttribute.CurrentValue);
        }

        /// <summary>
        /// Applies the mode in a fixed order: loaded-mode flags, UI reset, default values for the
        /// mode, configuration invalidation, and the driver's mode switch last.
        /// </summary>
        private static void UpdateMode(IInstrumentMemento instrumentMemento, IDriverOperations driverOperations, IEnumerable<string> loadedModeNames, string activeMode)
        {
            UpdateLoadedModes(instrumentMemento, driverOperations, loadedModeNames, activeMode);
            instrumentMemento.ResetUI(AttributeResetReason.TransitionToDebugControl);
            instrumentMemento.UpdateModeConfiguration(activeMode, ConfigurationAttributeValues.Default);
            instrumentMemento.InvalidateConfiguration(driverOperations);
            driverOperations.UpdateMode(activeMode);
        }

        /// <summary>
        /// Restores monitoring and an inactive debug status on the memento before throwing, so a
        /// caller that catches the exception finds it back in monitor state.
        /// </summary>
        private static void SwitchBackToMonitorMode(IInstrumentMemento instrumentMemento)
        {
            instrumentMemento.MonitorMode.CurrentValue = MonitorMode.Monitoring;
            instrumentMemento.DebugStatus.CurrentValue = DebugStatus.Inactive;
            throw new DebugControllerModeNotSupportedException();
        }

        /// <summary>
        /// Reports incomplete when the driver's wait, called with 1.0, leaves acquisitionCompleted
        /// false. The signature matches StateCheckerDelegate.
        /// </summary>
        private static bool IsAcquisitionIncomplete(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            driverOperations.WaitForAcquisitionComplete(1.0, out var acquisitionCompleted);
            return !acquisitionCompleted;
        }

        private static bool IsListActiveConfigurationType(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            return sessionConfiguration.ActiveSignalConfigurationType == SignalConfigurationType.List;
        }

        /// <summary>
        /// True for a None configuration type or a mode outside SupportedModes. It never overlaps
        /// UnsupportedActiveSignalType, which needs List and a supported mode, so at most one of
        /// the two mode correctors runs.
        /// </summary>
        private static bool NoSupportedSignalTypes(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            var isActiveModeSupported = instrumentMemento.SupportedModes.Contains(sessionConfiguration.ActiveSignalModeName);
            return (sessionConfiguration.ActiveSignalConfigurationType == SignalConfigurationType.None ||
                    !isActiveModeSupported);
        }

        private static bool UnsupportedActiveSignalType(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            var isActiveModeSupported = instrumentMemento.SupportedModes.Contains(sessionConfiguration.ActiveSignalModeName);
            return (sessionConfiguration.ActiveSignalConfigurationType == SignalConfigurationType.List &&
                    isActiveModeSupported);
        }

        private void EnableActiveSignal(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            _modeToActivateOnTakingControl = sessionConfiguration.ActiveSignalModeName;
        }

        private static void AbortAcquisition(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            driverOperations.UpdateMode(instrumentMemento.DefaultMode);
            driverOperations.Abort();
        }

        private void EnableDefaultModeWithDefaultSignal(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            _modeToActivateOnTakingControl = instrumentMemento.DefaultMode;
            driverOperations.EnableModeWithDefaultSignal(_modeToActivateOnTakingControl);
        }

        private static void ConfigureForceAllTracesEnabledIfChanged(IInstrumentMemento instrumentMemento, IDriverOperations driverOperations, IEnumerable<IAttribute> changedAttributes)
        {
            if (changedAttributes.Contains(instrumentMemento.ForceAllTracesEnabledAttribute))
            {
                driverOperations.ConfigureForceAllTracesEnabled(instrumentMemento.ForceAllTracesEnabledAttribute.CurrentValue);
            }
        }

        /// <summary>
        /// Example: loaded modes {A} with active mode B gives {A, B}; every EnableModeAttribute
        /// labelled A or B becomes true and any other false. ToList copies, so loadedModeNames
        /// itself is not changed.
        /// </summary>
        private static void UpdateLoadedModes(IInstrumentMemento instrumentMemento, IDriverOperations driverOperations, IEnumerable<string> loadedModeNames, string activeMode)
        {
            var activeLoadedModeNames = loadedModeNames.ToList();
            if (!activeLoadedModeNames.Contains(activeMode))
            {
                activeLoadedModeNames.Add(activeMode);
            }

            foreach (EnableModeAttribute enableModeAttribute in instrumentMemento.EnableModeAttributes)
            {
                enableModeAttribute.CurrentValue = activeLoadedModeNames.Contains(enableModeAttribute.Label);
            }

            instrumentMemento.LoadedModes = activeLoadedModeNames;
        }

        private DebugSessionValidator CreateDebugSessionValidator()
        {
            // Corrector for the list case: accepting the prompt changes nothing.
            DebugSessionValidator.StateCorrecterDelegate noStateChange = (instrumentMemento, sessionConfiguration, driverOperations) => { };

            var debugSessionValidator = new DebugSessionValidator();
            // Registration order sets both the bullet order in the prompt and the order in which
            // correctors run.
            debugSessionValidator.AddUnsupportedSessionState(
                Strings.AbortAcquisitionPrompt,
                IsAcquisitionIncomplete,
                AbortAcquisition);
            debugSessionValidator.AddUnsupportedSessionState(
                Strings.IgnoreListConfigurationPrompt,
                IsListActiveConfigurationType,
                noStateChange);
            debugSessionValidator.AddUnsupportedSessionState(
                Strings.SwitchToDefaultPersonalityPrompt,
                NoSupportedSignalTypes,
                EnableDefaultModeWithDefaultSignal);
            debugSessionValidator.AddUnsupportedSessionState(
                Strings.SwitchToLastInitiatedPersonalityPrompt,
                UnsupportedActiveSignalType,
                EnableActiveSignal);

            return debugSessionValidator;
        }
    }
}
