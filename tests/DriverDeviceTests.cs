using System.Reflection;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// What the device of the driver stand-in does for the requests that reach it through the instrument: a generation
    /// import, an S-parameter table load, monitoring another session on the device, and control with revert.
    /// </summary>
    public class DriverDeviceTests
    {
        [Fact]
        public void GenerationImportChangesTheSettingReadBackAndAMissingFileIsAnError()
        {
            var instrument = TestInstrument.Create();
            Assert.True(instrument.Memento.ActiveMode.IsImportGenerationConfigurationFileSupported);
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            instrument.Set(SpecAn.CenterFrequency, 2e9);
            instrument.InstrumentOperations.DriverOperations.ExportConfiguration(file, out _, out _);
            instrument.Set(SpecAn.CenterFrequency, 1e9);

            // The instrument's import, as its import command runs it once a file is chosen.
            var import = typeof(BaseInstrument<InstrumentMemento>).GetMethod("ImportGenerationConfiguration", BindingFlags.Instance | BindingFlags.NonPublic);
            import.Invoke(instrument, new object[] { file });
            File.Delete(file);
            Assert.Equal(2e9, ((IDoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue);

            var error = Assert.Throws<TargetInvocationException>(() => import.Invoke(instrument, new object[] { file }));
            Assert.IsType<FileNotFoundException>(error.InnerException);
        }

        [Fact]
        public void SParameterLoadReadsTheFileAndReportsAMissingOne()
        {
            var instrument = TestInstrument.Create();
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".s2p");
            File.WriteAllLines(file, new[] { "! cable", "# MHz S DB R 50", "1000 -0.5 0 -3 -10 -3 -10 -0.5 0" });

            // The popup's OK hands the parameters to the instrument view model, which hands them to the instrument.
            var viewModel = SettingsPanelTests.Forward<IInstrumentViewModelInternal>.Create(null, ("LoadSParameterExternalAttenuationTableFromS2pFile", arguments =>
            {
                instrument.LoadSParameterExternalAttenuationTableFromS2pFile((DeembeddingParameters)arguments[0]);
                return null;
            }));
            // The popup as the panel's builder makes it from what the driver's panel hands it; its view is a WPF type.
            var handed = SettingsPanelTests.Handed(SettingsPanelTests.OpenTierTwoPanel(instrument), nameof(ITierTwoSettingsPanelBuilder.CreateDeembeddingPopup));
            var popup = new DeembeddingPopUpViewModel(viewModel, (IEnumAttribute<Port>)handed[0], (IEnumAttribute<string>)handed[1]) { FilePath = file };
            Assert.False(((IBooleanAttribute)instrument.Find(SpecAn.DeembeddingApplied)).CurrentValue);
            popup.OkCommand.Execute(null);
            Assert.True(((IBooleanAttribute)instrument.Find(SpecAn.DeembeddingApplied)).CurrentValue);
            File.Delete(file);
            Assert.Throws<FileNotFoundException>(() => popup.OkCommand.Execute(null));
        }

        [Fact]
        public void MonitoringInstrumentShowsTheOtherSessionsAcquisitionThatPassesTheFilter()
        {
            // Both instruments open sessions on the same device of the same server.
            var source = TestInstrument.Create("Monitored");
            var monitor = TestInstrument.Create("Monitored");
            monitor.UpdateHardwareWithAction(monitor.Memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
            monitor.StartInstrument();

            // The update rate slider holds the logarithm of the rate: from 0.2 Hz, every fifth poll reads, its top,
            // 0.5 Hz, reads every second poll.
            Assert.Equal(5, monitor.Memento.MonitorModeUpdateIntervalAsMultipleOfExecutePollInterval);
            var slider = new MonitorModeUpdateRateSliderViewModel(monitor.Memento.MonitorModeSettings.CreateUpdateRateViewModelAttribute(monitor));
            slider.UpdateRateViewModelAttribute.CurrentValueAsObject = slider.UpdateRateViewModelAttribute.Maximum;
            var interval = monitor.Memento.MonitorModeUpdateIntervalAsMultipleOfExecutePollInterval;
            Assert.Equal(2, interval);
            double CenterFrequency() => ((IDoubleAttribute)monitor.Find(SpecAn.CenterFrequency)).CurrentValue;
            void PollOneInterval()
            {
                for (var poll = 0; poll < interval; poll++)
                {
                    monitor.Poll();
                }
            }

            // A filter on the spectrum holds back an acquisition that ran only the power measurement.
            var filter = monitor.Memento.MonitorModeSettings.MonitorModeFilter;
            filter.GetFilterSettingsViewModelAttributes(monitor).First().CurrentValueAsObject = SpecAn.ModeName;
            filter.GetFilterSettingsViewModelAttributes(monitor).ElementAt(1).CurrentValueAsObject = SpecAn.Spectrum;
            source.Set(SpecAn.CenterFrequency, 2.45e9);
            source.Set(SpecAn.SpectrumEnabled, false);
            Acquire(source);
            PollOneInterval();
            Assert.Equal(1e9, CenterFrequency());

            source.Set(SpecAn.SpectrumEnabled, true);
            Acquire(source);
            for (var poll = 1; poll < interval; poll++)
            {
                monitor.Poll();
            }

            Assert.Equal(1e9, CenterFrequency());
            monitor.Poll();
            Assert.Equal(2.45e9, CenterFrequency());
            Assert.Equal(2.45e9, ((IDoubleAttribute)monitor.Find(SpecAn.PeakFrequency)).CurrentValue);
            Assert.Equal(((IDoubleAttribute)source.Find(SpecAn.PeakPower)).CurrentValue, ((IDoubleAttribute)monitor.Find(SpecAn.PeakPower)).CurrentValue);
        }

        [Fact]
        public void AttachingAControllerOffersRevertWhichRestoresTheSetting()
        {
            var instrument = TestInstrument.Create();
            var memento = instrument.Memento;
            instrument.Set(SpecAn.CenterFrequency, 3e9);
            Acquire(instrument);
            instrument.UpdateHardwareWithAction(memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
            Assert.False(memento.RevertConfiguration.IsRevertAvailable);

            instrument.UpdateHardwareWithAction(memento.DebugStatus.CreateUpdateAction(DebugStatus.ControllerAttached, null));
            Assert.True(memento.RevertConfiguration.IsRevertAvailable);
            // The controlling program changes the setting in the session; the panel's settings are read-only meanwhile.
            new DriverDoubleAttribute(SpecAn.CenterFrequency, "Center Frequency", "Frequency", Units.Hertz, 1e6, 6e9, 1e9).Configure(instrument.InstrumentOperations.DriverOperations);
            instrument.UpdateHardwareWithAction(new UpdateAction(() => { }));
            Assert.Equal(1e9, ((IDoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue);

            // What the revert command's load runs: its failure branch shows a WPF message box, so its method does not
            // load here.
            var file = ((IStringAttribute)memento.RevertConfiguration.CollectSynchronizedAttributes().First()).CurrentValue;
            instrument.UpdateHardwareWithAction(new UpdateAction(() => instrument.LoadAllForRevert(file), UpdateBehavior.OnSessionOpen));
            memento.RevertConfiguration.Clear();
            Assert.Equal(3e9, ((IDoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue);
        }

        private static void Acquire(Instrument instrument)
        {
            instrument.StartInstrument();
            instrument.Poll();
            instrument.StopInstrument();
        }
    }
}
