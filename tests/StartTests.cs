/*
 * Drives the instrument through the entry points a host uses. These are creation by the factory,
 * initialization, settings pushed with UpdateHardwareWithAction, start, poll and stop, adding and
 * removing modes, and configuration export and import. Most tests start from
 * TestInstrument.Create, make changes through update actions, and then read the result back both
 * from the instrument's memento and from the driver session reached through Driver.
 * LoadIntoSession changes the session behind the instrument's back, so a later update has to read
 * the new values back.
 */
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.Semiconductor.Specifications;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The start: the host creates the instrument and drives it, as the host joins it. The pin/site preference belongs
    /// to the process, so these tests run with the host's, apart from the others.
    /// </summary>
    [Collection(nameof(HostTests))]
    public class StartTests
    {
        [Fact]
        public void CreatingTheInstrumentBindsTheDriverToTheServerAndLoadsTheDefaultMode()
        {
            // DriverFactory records the server it was given, which lets the test check that
            // creation hands it on unchanged.
            var driverFactory = new DriverFactory();
            var server = new GrpcDeviceServerIdentifier("localhost");
            // Built directly rather than through TestInstrument.Create, so the binding to the
            // server can be checked before Initialize runs.
            var instrument = (Instrument)new InstrumentFactory().CreateInstrument(new InstrumentConstructorParameters(driverFactory, server, new DeviceManager("Analyzer1")));
            Assert.Same(server, driverFactory.Server);

            // Initialize loads the default mode, with Spectrum first and Power second, and makes
            // it the session's active mode too.
            instrument.Initialize();
            Assert.Equal(SpecAn.ModeName, instrument.Memento.ActiveMode.Name);
            Assert.Equal(new[] { SpecAn.Spectrum, SpecAn.Power }, instrument.Memento.ActiveMode.Measurements.Select(measurement => measurement.Name));
            Assert.Equal(SpecAn.ModeName, Driver(instrument).GetActiveModeInSession());
        }

        [Fact]
        public void OnlyChangedSettingsThatCanBeWrittenReachTheDriver()
        {
            var instrument = TestInstrument.Create();
            // Both values are set inside one update action, so the changes are pushed to the
            // driver together when the action completes.
            instrument.UpdateHardwareWithAction(new UpdateAction(() =>
            {
                ((DoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue = 2e9;
                ((DoubleAttribute)instrument.Find(SpecAn.PeakFrequency)).CurrentValue = 5e9;
            }));

            Driver(instrument).ExportConfiguration(string.Empty, out var configuration, out _);
            // PeakFrequency is a result and not a writable setting, so the exported mode section
            // must hold only the center frequency. The deep comparison fails on any extra key.
            Assert.Equal(new JObject { [SpecAn.CenterFrequency] = 2e9 }, JObject.Parse(configuration)["Modes"][SpecAn.ModeName], JToken.EqualityComparer);
        }

        [Fact]
        public void QueriesReadTheSessionBackAndAFailingQueryInvalidatesTheConfigurationAndStopsPinSiteUpdates()
        {
            var instrument = TestInstrument.Create();
            var changed = new List<IAttribute>();
            // Records every attribute the instrument reports as changed, including the attribute
            // that reflects the pin/site preference.
            instrument.AddAttributeObserver(new AttributeRecorder(changed));
            // The preference is process-wide, so setting it notifies this instrument. This is why
            // the class runs in the host's collection.
            PinSiteAwarePreferences.IsPinSiteAwareViewEnabled = true;
            Assert.Contains(instrument.Memento.PinSiteAwarePreferencesChanged, changed);

            LoadIntoSession(instrument, "{ \"CenterFrequency\": 3e9 }");
            // An empty update still queries the session, so the center frequency loaded into it
            // shows up on the instrument.
            instrument.UpdateHardwareWithAction(new UpdateAction(() => { }));
            Assert.Equal(3e9, Value(instrument, SpecAn.CenterFrequency));

            LoadIntoSession(instrument, "{ \"SelectedPorts\": \"rf9\" }");
            // The session now holds a selected port value that the query fails on, so the update
            // throws, and the operations are marked as not validated.
            Assert.Throws<InvalidOperationException>(() => instrument.UpdateHardwareWithAction(new UpdateAction(() => { })));
            Assert.False(((InstrumentOperations<InstrumentMemento>)instrument.InstrumentOperations).Validated);

            // Clearing first means only notifications caused by the next toggle are counted; none
            // arrive, because the failed instrument no longer follows the preference.
            changed.Clear();
            PinSiteAwarePreferences.IsPinSiteAwareViewEnabled = false;
            Assert.Empty(changed);
        }

        [Fact]
        public void AnAcquisitionIsPolledUntilItCompletesAndItsResultsFollowTheSettings()
        {
            var instrument = TestInstrument.Create();
            // Set goes through the host's update, so both settings reach the driver before the
            // acquisition starts.
            instrument.Set(SpecAn.CenterFrequency, 2.5e9);
            instrument.Set(SpecAn.ReferenceLevel, -20.0);

            instrument.StartInstrument();
            Assert.False(instrument.IsStopped);
            // One poll is enough for results to exist. The peak lands on the center frequency, and
            // the average power matches the reference level to three decimal places.
            instrument.Poll();
            Assert.Equal(2.5e9, Value(instrument, SpecAn.PeakFrequency));
            Assert.Equal(-20, Value(instrument, SpecAn.AveragePower), 3);
            instrument.StopInstrument();
            Assert.True(instrument.IsStopped);
        }

        [Fact]
        public void AnalysisFromAFileThatCannotBeReadNeverInitiatesAndWaitsFromTheTenthPoll()
        {
            var instrument = TestInstrument.Create();
            var observer = new ExecuteStatusRecorder();
            instrument.ExecuteStatusObserver = observer;
            var memento = instrument.Memento;
            instrument.UpdateHardwareWithAction(new UpdateAction(() =>
            {
                // Switches to file analysis in one update, with a path that does not exist, so no
                // acquisition can start.
                memento.DataSourceAttribute.CurrentValue = DataSource.File;
                memento.DataSourceFilePath.CurrentValue = "missing.tdms";
            }));

            instrument.StartInstrument();
            // Nine polls leave the instrument not yet waiting; only the tenth poll moves it to
            // waiting.
            for (var poll = 0; poll < 9; poll++)
            {
                instrument.Poll();
            }

            Assert.False(instrument.IsWaitingOnExecute);
            instrument.Poll();
            Assert.True(instrument.IsWaitingOnExecute);
            // OnWaiting is called once, on the tenth poll, and the driver never reports results.
            Assert.Equal(1, observer.Waiting);
            Assert.False(Driver(instrument).ResultsAvailable);

            instrument.StopInstrument();
            // Stopping clears the waiting state as well as stopping the instrument.
            Assert.False(instrument.IsWaitingOnExecute);
            Assert.True(instrument.IsStopped);
        }

        [Fact]
        public void ModesAreAddedChangedAndRemovedAndRemovingTheActiveModeActivatesTheFirstLeft()
        {
            var instrument = TestInstrument.Create();
            var memento = instrument.Memento;
            var enableTxp = memento.EnableModeAttributes.First(attribute => attribute.Label == SpecAn.TxpModeName);
            // Enabling a mode through its attribute adds that mode and makes it active; its only
            // measurement is Power.
            instrument.UpdateHardwareWithAction(enableTxp.CreateUpdateAction(true, null));
            Assert.Equal(new[] { SpecAn.Power }, memento.ActiveMode.Measurements.Select(measurement => measurement.Name));
            Assert.Equal(SpecAn.TxpModeName, Driver(instrument).GetActiveModeInSession());

            // ChangeMode runs inside an update action so that the driver session follows the
            // switch between modes.
            instrument.UpdateHardwareWithAction(new UpdateAction(() => memento.ModeManager.ChangeMode(SpecAn.ModeName)));
            Assert.Equal(SpecAn.ModeName, memento.ActiveMode.Name);
            instrument.UpdateHardwareWithAction(new UpdateAction(() => memento.ModeManager.ChangeMode(SpecAn.TxpModeName)));
            Assert.Equal(SpecAn.TxpModeName, memento.ActiveMode.Name);

            // Disabling the active mode removes it. The first mode left becomes active, both in
            // the memento and in the session.
            instrument.UpdateHardwareWithAction(enableTxp.CreateUpdateAction(false, null));
            Assert.Equal(new[] { SpecAn.ModeName }, memento.ModeNames);
            Assert.Equal(SpecAn.ModeName, memento.ActiveMode.Name);
            Assert.Equal(SpecAn.ModeName, Driver(instrument).GetActiveModeInSession());
        }

        [Fact]
        public void AnExportedConfigurationImportsIntoAnotherInstrumentAndExportsTheSame()
        {
            var instrument = TestInstrument.Create();
            instrument.UpdateHardwareWithAction(instrument.Memento.EnableModeAttributes.First(attribute => attribute.Label == SpecAn.TxpModeName).CreateUpdateAction(true, null));
            // The graph range is set directly on the configuration and not through an update, so
            // it is not hardware state; it still has to survive the exchange.
            SpectrumGraph(instrument).YAxisRangeAttribute.CurrentValue = 80;
            var lexicon = new ConfigurationLexicon();
            var exported = new JObject();
            // Passing true writes the memento into the JObject, and passing false, as on the other
            // instrument, reads it back in.
            instrument.Memento.ExchangeConfiguration(lexicon, exported, true);

            var other = TestInstrument.Create();
            // The import gets a deep copy, so the original export stays untouched for the final
            // comparison.
            other.Memento.ExchangeConfiguration(lexicon, (JObject)exported.DeepClone(), false);
            // An empty update pushes the imported configuration to the other instrument's driver
            // before its modes are checked.
            other.UpdateHardwareWithAction(new UpdateAction(() => { }));
            Assert.Equal(new[] { SpecAn.ModeName, SpecAn.TxpModeName }, other.Memento.ModeNames);
            Assert.Equal(80, SpectrumGraph(other).YAxisRangeAttribute.CurrentValue);
            var reexported = new JObject();
            other.Memento.ExchangeConfiguration(lexicon, reexported, true);
            // Exporting again must give exactly the first export, so the exchange loses and adds
            // nothing.
            Assert.Equal(exported, reexported, JToken.EqualityComparer);
        }

        private static DriverOperations Driver(Instrument instrument) => (DriverOperations)instrument.InstrumentOperations.DriverOperations;

        /// <summary>
        /// Finds the attribute in the active mode only, through TestInstrument.Find, and fails the
        /// cast if it is not a DoubleAttribute.
        /// </summary>
        private static double Value(Instrument instrument, string tag) => ((DoubleAttribute)instrument.Find(tag)).CurrentValue;

        /// <summary>
        /// Looks up the mode named SpecAn.ModeName whatever mode is active, and takes the graph
        /// configuration of its first trace.
        /// </summary>
        private static BasePowerGraphConfiguration SpectrumGraph(Instrument instrument) =>
            (BasePowerGraphConfiguration)instrument.Memento.Modes.Cast<IMode>().First(mode => mode.Name == SpecAn.ModeName).Traces.First().GraphConfiguration;

        /// <summary>
        /// Loads settings into the active mode of the driver session, as another program sharing the session would.
        /// </summary>
        private static void LoadIntoSession(Instrument instrument, string settings)
        {
            var file = Path.GetTempFileName();
            // Doubled braces in the interpolated string are literal JSON braces. The settings text
            // is inserted as it is, so it must be a JSON object.
            File.WriteAllText(file, $"{{ \"ActiveMode\": \"{SpecAn.ModeName}\", \"Modes\": {{ \"{SpecAn.ModeName}\": {settings} }} }}");
            // Loads the file into the driver session; the file is only needed for this call, so it
            // is deleted right after.
            Driver(instrument).LoadAllForRevert(file);
            File.Delete(file);
        }

        private sealed class ExecuteStatusRecorder : IExecuteStatusObserver
        {
            /// <summary>
            /// Counts OnWaiting calls; completion and cancel are ignored.
            /// </summary>
            public int Waiting { get; private set; }

            public void OnWaiting() => this.Waiting++;

            public void OnCompleteOrCancel()
            {
            }
        }

        private sealed class AttributeRecorder(List<IAttribute> changed) : IInstrumentAttributeObserver
        {
            /// <summary>
            /// Appends each batch of changed attributes in the order it is reported.
            /// </summary>
            public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes) => changed.AddRange(attributes);
        }
    }
}
