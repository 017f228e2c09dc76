/*
 * Drives the panel's control view models against an instrument made by TestInstrument.Create, with
 * PanelViewModel as the instrument view model: a dispatch proxy that answers, by forwarding to the
 * instrument, the members of IInstrumentViewModelInternal these view models call. A command goes
 * from a view model to the proxy and usually into the instrument's UpdateHardwareWithAction. The
 * tests then read instrument state, memento attributes, and, by reflection, the private _strategy
 * field of InstrumentOperations. CallRecorder records the calls made through an interface and
 * forwards them to a target. With a null target every call throws, which is how the revert test
 * makes a save fail.
 */
using System.Reflection;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;
using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The panel controls and instrument services: run, stop, single and preset, the running state, monitor mode,
    /// request control and revert, and the notification summary.
    /// </summary>
    public class PanelControlsTests
    {
        [Fact]
        public void RunStopSingleAndPresetDriveTheInstrumentAndFollowTheRunModeAccess()
        {
            // Each test builds its own instrument and proxy, so no state passes between tests.
            var (instrument, viewModel) = CreateInstrument();
            var controls = new AcquisitionControlsViewModel(viewModel);
            var runningState = new RunningStateViewModel(viewModel);
            Assert.Equal(Strings.RunLabelForRunStopButton, controls.RunStopLabel);

            controls.RunStopCommand.Execute(null);
            // Each tuple compares the instrument's state and the view model's state in one assert,
            // so a failure shows both.
            Assert.Equal((false, RunningState.Running), (instrument.IsStopped, runningState.RunningState));
            Assert.Equal(Strings.StopLabelForRunStopButton, controls.RunStopLabel);
            controls.RunStopCommand.Execute(null);
            Assert.Equal((true, RunningState.Stopped), (instrument.IsStopped, runningState.RunningState));

            // A single acquisition stops by itself once its result is read.
            controls.SingleAcquisitionCommand.Execute(null);
            // A single acquisition leaves the instrument started in WaitingOnSingle; the one Poll
            // that follows reads the result and stops it.
            Assert.Equal((false, RunMode.WaitingOnSingle), (instrument.IsStopped, instrument.Memento.RunMode.CurrentValue));
            instrument.Poll();
            Assert.True(instrument.IsStopped);

            // Preset goes back to the defaults and runs continuously.
            instrument.Set(SpecAn.CenterFrequency, 3e9);
            controls.PresetCommand.Execute(null);
            // Preset resets the settings and sets RunMode to Running, even though the instrument
            // was stopped before it.
            Assert.Equal((false, RunMode.Running), (instrument.IsStopped, instrument.Memento.RunMode.CurrentValue));
            // Checked against 3e9 rather than a default value, so the assert holds whatever the
            // default center frequency is.
            Assert.NotEqual(3e9, ((IDoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue);

            // While monitoring, the run mode is read-only and the three commands are off.
            instrument.StopInstrument();
            // The baseline is taken stopped and outside monitor mode, where all three commands
            // must be executable.
            Assert.True(new[] { controls.RunStopCommand, controls.SingleAcquisitionCommand, controls.PresetCommand }.All(command => command.CanExecute(null)));
            instrument.UpdateHardwareWithAction(instrument.Memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
            // Monitor mode makes RunMode read-only, and the commands follow that access, so none
            // of the three can execute.
            Assert.Equal(AttributeAccess.ReadOnly, instrument.Memento.RunMode.Access);
            Assert.DoesNotContain(new[] { controls.RunStopCommand, controls.SingleAcquisitionCommand, controls.PresetCommand }, command => command.CanExecute(null));
        }

        [Fact]
        public void RequestControlLeavesMonitoringAndRevertIsOfferedOnlyAfterASave()
        {
            var (instrument, viewModel) = CreateInstrument();
            var memento = instrument.Memento;
            instrument.UpdateHardwareWithAction(memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
            // While monitoring, InstrumentOperations runs through ActiveMonitorStrategy.
            Assert.IsType<ActiveMonitorStrategy>(Strategy(instrument));

            // The proxy calls OnMonitorModeChangeRequested and then flips MonitorMode from Enabled
            // to Disabled in one ModeChange update.
            viewModel.OnInstrumentModeChangeRequested();
            // The debug state is derived from both the monitor mode and the debug status, so both
            // must have left debugging.
            Assert.Equal(InstrumentDebugState.NotInDebug, MonitorModeUtility.GetInstrumentDebugState(memento.MonitorMode.CurrentValue, memento.DebugStatus.CurrentValue));
            Assert.IsType<StandAloneStrategy>(Strategy(instrument));
            Assert.Equal(AttributeAccess.ReadWrite, memento.RunMode.Access);

            // Revert is offered once the configuration was saved, and no longer after a failed save or a clear.
            var revert = new RevertConfiguration();
            // A fresh RevertConfiguration, separate from the memento's, starts with nothing saved.
            Assert.False(revert.IsRevertAvailable);
            revert.Save((IDebugModeStrategy)Strategy(instrument));
            Assert.True(revert.IsRevertAvailable);
            revert.Clear();
            Assert.False(revert.IsRevertAvailable);
            // The wrapped driver operations have a null target, so any call through them throws.
            // The save fails and revert stays unavailable.
            revert.Save(new StandAloneStrategy(CallRecorder.Wrap<RFSigAn.IDriverOperations>(null), instrument.NotificationCollection));
            Assert.False(revert.IsRevertAvailable);
        }

        [Fact]
        public void NotificationSummaryShowsTheLatestNotificationOrTheDefaultOfTheMode()
        {
            var (instrument, viewModel) = CreateInstrument();
            var summary = new InstrumentNotificationsSummaryViewModel(viewModel);
            var changed = new List<string>();
            summary.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            // Property names are recorded so the test sees that the summary raised
            // PropertyChanged, not only that its value changed.
            Assert.Equal(Strings.NoErrorWarningSummary, summary.NotificationSummary);

            instrument.NotificationCollection.Add(new Notification(default, NotificationType.Warning, "Overload", "The input is overloaded."));
            // The summary shows the notification's title, "Overload", not its message text.
            Assert.Equal("Overload", summary.NotificationSummary);
            Assert.Contains(nameof(summary.NotificationSummary), changed);

            instrument.NotificationCollection.Clear();
            instrument.UpdateHardwareWithAction(instrument.Memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
            // With no notifications, the default text depends on the mode: NoErrorWarningSummary
            // normally, NoWarningSummary while monitoring.
            Assert.Equal(Strings.NoWarningSummary, summary.NotificationSummary);
        }

        private static (Instrument Instrument, IInstrumentViewModelInternal ViewModel) CreateInstrument()
        {
            var instrument = TestInstrument.Create();
            return (instrument, PanelViewModel.Create(instrument));
        }

        private static object Strategy(Instrument instrument)
        {
            // The field belongs to the closed generic InstrumentOperations<InstrumentMemento>. If
            // it is renamed, GetField returns null and GetValue throws NullReferenceException.
            return typeof(InstrumentOperations<InstrumentMemento>).GetField("_strategy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instrument.InstrumentOperations);
        }

        /// <summary>
        /// Records the calls made through an interface and passes them on to an object, when there is one.
        /// </summary>
        public class CallRecorder : DispatchProxy
        {
            /// <summary>
            /// Each call is appended in order, with its argument array as passed.
            /// </summary>
            public List<(string Method, object[] Arguments)> Calls { get; } = new List<(string, object[])>();

            private object Target { get; set; }

            public static T Wrap<T>(object target)
            {
                // The created object implements T and derives from CallRecorder, so casting
                // through object reaches the recorder to set its target.
                var proxy = DispatchProxy.Create<T, CallRecorder>();
                ((CallRecorder)(object)proxy).Target = target;
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                this.Calls.Add((targetMethod.Name, args));
                // The call is recorded before forwarding, so it stays in Calls even when
                // forwarding throws; with a null Target, an instance method throws
                // TargetException.
                return targetMethod.Invoke(this.Target, args);
            }
        }

        /// <summary>
        /// The instrument view model as the panel controls see it. The plug-in's own view model derives from WPF types
        /// that do not load here, so this one does what it and its host base class do for the members these tests use.
        /// </summary>
        public class PanelViewModel : DispatchProxy
        {
            /// <summary>
            /// Set once in Create, straight after the proxy is made; every Invoke reads it.
            /// </summary>
            private Instrument _instrument;

            internal static IInstrumentViewModelInternal Create(Instrument instrument)
            {
                var viewModel = DispatchProxy.Create<IInstrumentViewModelInternal, PanelViewModel>();
                ((PanelViewModel)(object)viewModel)._instrument = instrument;
                return viewModel;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var memento = this._instrument.Memento;
                // Property getters arrive as get_ method names. Members not listed here do nothing
                // and return null.
                switch (targetMethod.Name)
                {
                    case "get_Instrument":
                        return this._instrument;
                    case "get_InstrumentMemento":
                        return memento;
                    case "get_InstrumentControlsEnabled":
                        // Instrument controls are enabled exactly when the memento's
                        // IsInteractionEnabled is true.
                        return memento.IsInteractionEnabled.CurrentValue;
                    case "get_CanStartInstrument":
                        return this._instrument.CanStartInstrument;
                    case "AddStateObserver":
                        this._instrument.AddStateObserver((IInstrumentStateObserver)args[0]);
                        break;
                    case "AddNotificationObserver":
                        this._instrument.NotificationCollection.AddObserver((IInstrumentNotificationCollectionObserver)args[0]);
                        break;
                    case "AddExecuteStatusObserver":
                        // Only one execute status observer is held; a later one replaces the
                        // earlier one.
                        this._instrument.ExecuteStatusObserver = (IExecuteStatusObserver)args[0];
                        break;
                    case "ChangeRunMode":
                        // The assignment runs inside an update action, so RunMode changes on the
                        // instrument's update path, which applies all model updates to hardware
                        // and resumes.
                        this._instrument.UpdateHardwareWithAction(new UpdateAction(() => memento.RunMode.CurrentValue = (RunMode)args[0], UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume));
                        break;
                    case "Preset":
                        this._instrument.Preset();
                        break;
                    case "OnInstrumentModeChangeRequested":
                        this._instrument.UpdateHardwareWithAction(new UpdateAction(
                            () =>
                            {
                                ((NationalInstruments.InstrumentFramework.IInstrumentMemento)memento).OnMonitorModeChangeRequested();
                                // Disabled becomes Enabled; any other value becomes Disabled.
                                memento.MonitorMode.CurrentValue = memento.MonitorMode.CurrentValue == MonitorMode.Disabled ? MonitorMode.Enabled : MonitorMode.Disabled;
                            },
                            UpdateBehavior.ModeChange));
                        break;
                }

                // Void members and unlisted members all end here.
                return null;
            }
        }
    }
}
