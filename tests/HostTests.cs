/*
 * Exercises what the host sees of an instrument made by TestInstrument.Create: mode enable
 * attributes that lock the last enabled mode, a saved panel document loaded into a new instrument,
 * pin-aware port names once a pin map is loaded and the preference is on, and a monitor filter
 * change that configures the driver again. Each test builds its own instrument. The pin map parser
 * and the preference are process-wide statics, so the pin map test restores both in its finally
 * block. AttributeRecorder collects every attribute an instrument reports as changed.
 */
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.Semiconductor.Specifications;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The host's part: access and availability kept in step, the panel document, the pin/site preference
    /// with a pin map, and immediate attributes. The pin map and the preference belong to the process, so these tests
    /// run apart from the others.
    /// </summary>
    [Collection(nameof(HostTests))]
    [CollectionDefinition(nameof(HostTests), DisableParallelization = true)]
    public class HostTests
    {
        [Fact]
        public void TheLastEnabledModeCannotBeDisabled()
        {
            var instrument = TestInstrument.Create();
            // ToDictionary throws on a duplicate label; the lookups below use mode names as keys.
            var enableModes = instrument.Memento.EnableModeAttributes.ToDictionary(attribute => attribute.Label);
            // With only the default mode enabled, its enable attribute is read-only, so it cannot
            // be switched off.
            Assert.Equal(AttributeAccess.ReadOnly, enableModes[SpecAn.ModeName].Access);

            // Once a second mode is enabled, neither is the last one, so both become read-write.
            instrument.UpdateHardwareWithAction(enableModes[SpecAn.TxpModeName].CreateUpdateAction(true, null));
            Assert.Equal(AttributeAccess.ReadWrite, enableModes[SpecAn.ModeName].Access);
            Assert.Equal(AttributeAccess.ReadWrite, enableModes[SpecAn.TxpModeName].Access);

            instrument.UpdateHardwareWithAction(enableModes[SpecAn.ModeName].CreateUpdateAction(false, null));
            // With the default mode off, the Txp mode is the last one enabled, and its cell cannot
            // be edited inline.
            Assert.False(enableModes[SpecAn.TxpModeName].CreateViewModelAttribute(instrument).IsCellInlineEditable);
        }

        [Fact]
        public void ASavedPanelLoadsIntoANewInstrumentWithItsSettingsAndMode()
        {
            var instrument = TestInstrument.Create();
            var enableModes = instrument.Memento.EnableModeAttributes.ToDictionary(attribute => attribute.Label);
            instrument.UpdateHardwareWithAction(enableModes[SpecAn.TxpModeName].CreateUpdateAction(true, null));
            instrument.UpdateHardwareWithAction(enableModes[SpecAn.ModeName].CreateUpdateAction(false, null));
            instrument.Set(SpecAn.CenterFrequency, 3.1e9);
            var document = instrument.SavePanelDocument();

            // The new instrument starts with its defaults; the asserts show the loaded document
            // replaces its enabled modes, active mode and settings.
            var loaded = TestInstrument.Create();
            loaded.LoadPanelDocument(document);
            Assert.Equal(new[] { SpecAn.TxpModeName }, loaded.Memento.ModeNames);
            Assert.Equal(SpecAn.TxpModeName, loaded.Memento.ActiveMode.Name);
            Assert.Equal(3.1e9, ((IDoubleAttribute)loaded.Find(SpecAn.CenterFrequency)).CurrentValue);
            // Saving the loaded instrument must give the same JSON, token by token, so anything
            // dropped or added during the load shows up here.
            Assert.Equal(document, loaded.SavePanelDocument(), JToken.EqualityComparer);
        }

        [Fact]
        public void APreferenceChangeWithAPinMapGivesPinAwarePortNames()
        {
            var instrument = TestInstrument.Create();
            var observer = new AttributeRecorder();
            instrument.AddAttributeObserver(observer);
            try
            {
                // One connection maps pin RFIn on sites 0 and 1 to the default port of Analyzer1;
                // loading it makes the pin map service active.
                PinMapParser.Instance.Load("/pinmaps/board.pinmap", new[] { new Connection("RFIn", new[] { 0, 1 }, "Analyzer1", SpecAn.DefaultPort) });
                Assert.True(instrument.Memento.PinMapService.IsActive);
                PinSiteAwarePreferences.IsPinSiteAwareViewEnabled = true;
                // Setting the static preference notifies the instrument's observers, and
                // PinSiteAwarePreferencesChanged is among the attributes they receive.
                Assert.Contains(instrument.Memento.PinSiteAwarePreferencesChanged, observer.Changed);

                instrument.UpdateHardwareWithAction(instrument.Memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));
                var portFilter = (IEnumViewModelAttribute)instrument.Memento.MonitorModeSettings.MonitorModeFilter.GetFilterSettingsViewModelAttributes(instrument).Last();
                // With the pin map and the preference both active, a port is named by its sites
                // and pin, e.g. sites 0 and 1 with pin RFIn give "Sites 0,1 : RFIn".
                Assert.Contains("Sites 0,1 : RFIn", portFilter.SupportedValuesAndInformation.Select(value => value.ValueAsString));
            }
            finally
            {
                // Runs even when an assert fails, so later tests see the preference off and an
                // empty pin map.
                PinSiteAwarePreferences.IsPinSiteAwareViewEnabled = false;
                PinMapParser.Instance.Load(string.Empty, Enumerable.Empty<IConnection>());
                instrument.Shutdown();
            }
        }

        [Fact]
        public void AMonitorFilterChangeReachesTheDriverThroughTheImmediatePath()
        {
            var instrument = TestInstrument.Create();
            var memento = instrument.Memento;
            // The concrete type is needed for ConfigureForceAllTracesEnabled and the
            // ForceAllTracesEnabled read-back.
            var driver = (DriverOperations)instrument.InstrumentOperations.DriverOperations;
            instrument.UpdateHardwareWithAction(memento.MonitorMode.CreateUpdateAction(MonitorMode.Enabled, null));

            // Another program sharing the session changes the setting; the filter change configures the monitor settings again.
            driver.ConfigureForceAllTracesEnabled(!memento.ForceAllTracesEnabledAttribute.CurrentValue);
            // Changing the filter's first setting is what makes the instrument configure the
            // monitor settings again, with no other update action.
            memento.MonitorModeSettings.MonitorModeFilter.GetFilterSettingsViewModelAttributes(instrument).First().CurrentValueAsObject = memento.DefaultMode;
            // The driver was set to the opposite of the memento's value, so equality here means
            // the memento's value was written back to the driver.
            Assert.Equal(memento.ForceAllTracesEnabledAttribute.CurrentValue, driver.ForceAllTracesEnabled);
        }

        private sealed class AttributeRecorder : IInstrumentAttributeObserver
        {
            public List<IAttribute> Changed { get; } = new List<IAttribute>();

            /// <summary>
            /// Attributes are appended in notification order, and duplicates across notifications
            /// are kept.
            /// </summary>
            public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes) => this.Changed.AddRange(attributes);
        }
    }
}
