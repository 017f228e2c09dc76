/*
 * Declares eleven RF Signal Analyzer feature toggles and turns each into a static boolean
 * property. Each toggle uses the same four members: a public const name built from a shared
 * prefix, a private description, a static readonly value cache made from the name, and a read-only
 * property that returns the cache's IsEnabled. The ExposeFeatureToggle attributes on the class
 * repeat each name with its description and category. Adding a toggle therefore takes both a new
 * attribute and a new block of those four members.
 */
using NationalInstruments.Core;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// Each attribute takes the shared category, one toggle's description constant and its name
    /// constant. ManualLayout is the only toggle given CodeReadiness.EnabledByDefault. Seven pass
    /// default(CodeReadiness) with an empty string array, and FilterResults,
    /// PulseResultsPerformanceOptimization and PulseTimeSidelobe leave those arguments out.
    /// </summary>
    [ExportFeatureToggles]
    [ExposeFeatureToggle(RFSigAnCategory, ManualLayoutDescription, ManualLayout, CodeReadiness.EnabledByDefault, new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, AnalysisFromFileDescription, AnalysisFromFile, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, FilterResultsDescription, FilterResults)]
    [ExposeFeatureToggle(RFSigAnCategory, PulseModeDescription, PulseMode, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, PulseAutoLevelDescription, PulseAutoLevel, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, PulseResultsPerformanceOptimizationDescription, PulseResultsPerformanceOptimization)]
    [ExposeFeatureToggle(RFSigAnCategory, RFmx240FeaturesDescription, RFmx240Features, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, RFmxSM2FeaturesDescription, RFmxSM2Features, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, AllowCaptureRawIQDataDescription, AllowCaptureRawIQData, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, FixedMarkerDescription, FixedMarker, default(CodeReadiness), new string[] { })]
    [ExposeFeatureToggle(RFSigAnCategory, PulseTimeSidelobeDescription, PulseTimeSidelobe)]
    public class IFRFSigAnFeatureToggles : FeatureTogglesProvider<IFRFSigAnFeatureToggles>
    {
        // Every toggle name is this prefix plus a suffix; for example, ManualLayout becomes
        // "InstrumentFramework.RFSigAn.FeatureToggle.ManualLayout". Editing the prefix renames all
        // eleven toggles at once.
        private const string FeaturePrefix = "InstrumentFramework.RFSigAn.FeatureToggle.";
        // Used as the category argument of every ExposeFeatureToggle attribute above.
        private const string RFSigAnCategory = "RF Signal Analyzer";

        // The cache is declared before the ManualLayout constant it reads, and this still works
        // because a const is fixed at compile time rather than set during static initialization.
        // The same ordering is repeated for every toggle below. Each cache is created once, when
        // the class's static fields are initialized.
        private static readonly FeatureToggleValueCache _manualLayout = CreateFeatureToggleValueCache(ManualLayout);
        public const string ManualLayout = FeaturePrefix + "ManualLayout";
        private const string ManualLayoutDescription = "Enable manual layout selection of traces and tables";
        // Each get goes through to the cache made for this toggle's name.
        public static bool IsManualLayoutEnabled { get => _manualLayout.IsEnabled; }

        private static readonly FeatureToggleValueCache _analysisFromFile = CreateFeatureToggleValueCache(AnalysisFromFile);
        public const string AnalysisFromFile = FeaturePrefix + "AnalysisFromFile";
        private const string AnalysisFromFileDescription = "Enable analysis from file";
        public static bool IsAnalysisFromFileEnabled { get => _analysisFromFile.IsEnabled; }

        // FilterResults is exposed without the readiness and array arguments that most other
        // toggles pass.
        private static readonly FeatureToggleValueCache _filterResults = CreateFeatureToggleValueCache(FilterResults);
        public const string FilterResults = FeaturePrefix + "FilterResults";
        private const string FilterResultsDescription = "Enable results filtering";
        public static bool IsFilterResultsEnabled { get => _filterResults.IsEnabled; }

        // The name and property refer to RFmx 24.0, while the constant is written without the dot,
        // as "RFmx240Features".
        private static readonly FeatureToggleValueCache _rfmx240Features = CreateFeatureToggleValueCache(RFmx240Features);
        public const string RFmx240Features = FeaturePrefix + "RFmx240Features";
        private const string RFmx240FeaturesDescription = "Enable features requiring RFmx 24.0";
        // Unlike the other properties, this one and the SM2 property below start with "Are"
        // instead of "Is".
        public static bool AreRFmx240FeaturesEnabled { get => _rfmx240Features.IsEnabled; }

        private static readonly FeatureToggleValueCache _rfmxSM2Features = CreateFeatureToggleValueCache(RFmxSM2Features);
        public const string RFmxSM2Features = FeaturePrefix + "RFmxSM2Features";
        private const string RFmxSM2FeaturesDescription = "Enable features which support SM2 hardware";
        public static bool AreRFmxSM2FeaturesEnabled { get => _rfmxSM2Features.IsEnabled; }

        private static readonly FeatureToggleValueCache _pulseMode = CreateFeatureToggleValueCache(PulseMode);
        public const string PulseMode = FeaturePrefix + "PulseMode";
        private const string PulseModeDescription = "Enable pulse personality";
        public static bool IsPulseModeEnabled { get => _pulseMode.IsEnabled; }

        private static readonly FeatureToggleValueCache _pulseAutoLevel = CreateFeatureToggleValueCache(PulseAutoLevel);
        public const string PulseAutoLevel = FeaturePrefix + "PulseAutoLevel";
        // The escaped quotes put the words Auto Level inside literal quote marks in the
        // description text.
        private const string PulseAutoLevelDescription = "Enable pulse \"Auto Level\" configuration";
        public static bool IsPulseAutoLevelEnabled { get => _pulseAutoLevel.IsEnabled; }

        // This toggle is one of three whose attribute omits the readiness arguments.
        private static readonly FeatureToggleValueCache _pulseResultsPerformanceOptimization = CreateFeatureToggleValueCache(PulseResultsPerformanceOptimization);
        public const string PulseResultsPerformanceOptimization = FeaturePrefix + "PulseResultsPerformanceOptimization";
        private const string PulseResultsPerformanceOptimizationDescription = "Enable Pulse Results Performance Optimization";
        public static bool IsPulseResultsPerformanceOptimizationEnabled { get => _pulseResultsPerformanceOptimization.IsEnabled; }

        // The AllowCaptureRawIQData name is a verb phrase, but its property still follows the
        // Is...Enabled pattern.
        private static readonly FeatureToggleValueCache _allowCaptureRawIQData = CreateFeatureToggleValueCache(AllowCaptureRawIQData);
        public const string AllowCaptureRawIQData = FeaturePrefix + "AllowCaptureRawIQData";
        private const string AllowCaptureRawIQDataDescription = "Allow capture raw IQ data from RFmx";
        public static bool IsAllowCaptureRawIQDataEnabled { get => _allowCaptureRawIQData.IsEnabled; }

        private static readonly FeatureToggleValueCache _fixedMarker = CreateFeatureToggleValueCache(FixedMarker);
        public const string FixedMarker = FeaturePrefix + "FixedMarker";
        private const string FixedMarkerDescription = "Enable Fixed Marker";
        public static bool IsFixedMarkerEnabled { get => _fixedMarker.IsEnabled; }

        // This is the last toggle, and its attribute is the last one in the class's attribute
        // list.
        private static readonly FeatureToggleValueCache _pulseTimeSidelobe = CreateFeatureToggleValueCache(PulseTimeSidelobe);
        public const string PulseTimeSidelobe = FeaturePrefix + "PulseTimeSidelobe";
        private const string PulseTimeSidelobeDescription = "Enable Pulse TimeSidelobe";
        public static bool IsPulseTimeSidelobeEnabled { get => _pulseTimeSidelobe.IsEnabled; }
    }
}
