/*
 * Checks that the plug-in's feature toggle export lists exactly the public constants declared on
 * IFRFSigAnFeatureToggles, with ManualLayout the only one enabled by default, and that a toggle
 * property reads the preference stored under its full name. The export's metadata holds parallel
 * arrays: Name[i] and CodeReadiness[i] describe the same toggle.
 */
using System.Reflection;
using NationalInstruments.Core;
using NationalInstruments.FeatureToggles;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Feature toggles: what the host lists from the export, and what the plug-in reads.
    /// </summary>
    public class FeatureToggleTests
    {
        [Fact]
        public void EveryToggleIsExportedUnderItsFullNameWithItsDefault()
        {
            using var container = SourceModelTests.ComposePlugin();
            // Assert.Single fails if no "FeatureToggles" export is found, or if more than one is.
            var export = Assert.Single(container.GetExports<object, IDictionary<string, object>>("FeatureToggles"));
            var names = (string[])export.Metadata["Name"];
            var readiness = (CodeReadiness[])export.Metadata["CodeReadiness"];

            // A toggle without its own declaration is never listed by the host.
            var declared = typeof(IFRFSigAnFeatureToggles).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.IsLiteral).Select(field => (string)field.GetRawConstantValue());
            // Sorting both sides ignores declaration order, but a name that is declared and not
            // exported, or exported twice, still fails here.
            Assert.Equal(declared.Order(), names.Order());
            Assert.Equal("InstrumentFramework.RFSigAn.FeatureToggle.ManualLayout", IFRFSigAnFeatureToggles.ManualLayout);
            // The filter pairs each name with the readiness at the same index, so adding another
            // default-on toggle means changing this expected list.
            Assert.Equal(new[] { IFRFSigAnFeatureToggles.ManualLayout }, names.Where((name, index) => readiness[index] == CodeReadiness.EnabledByDefault));

            Assert.True(IFRFSigAnFeatureToggles.IsManualLayoutEnabled);
            Assert.False(IFRFSigAnFeatureToggles.IsPulseTimeSidelobeEnabled);
        }

        [Fact]
        public void ToggleReadsTheValueStoredUnderItsFullName()
        {
            // The key has the same form checked above: the full prefix followed by the toggle's
            // short name.
            PreferencesHelper.SetPreference(null, "InstrumentFramework.RFSigAn.FeatureToggle.PulseMode", true);

            Assert.True(IFRFSigAnFeatureToggles.IsPulseModeEnabled);
        }
    }
}
