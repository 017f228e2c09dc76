// Stand-in for the driver layer's mode manager: offers the spectrum analysis mode with its settings and carriers, its
// spectrum and power measurements, its markers and its settings panel, and the transmit power mode with the same
// settings and the power measurement only.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Builds the parts of the modes the analyzer offers, <see cref="SpecAn.ModeName"/> and <see cref="SpecAn.TxpModeName"/>.
    /// </summary>
    public sealed class ModeManager : IModeManager
    {
        private static readonly string[] ModeSettingTags = { SpecAn.CenterFrequency, SpecAn.Span, SpecAn.ReferenceLevel, SpecAn.SelectedPorts };

        /// <inheritdoc />
        public IEnumerable<string> SupportedModes => new[] { SpecAn.ModeName, SpecAn.TxpModeName };

        /// <inheritdoc />
        public string DefaultMode => SpecAn.ModeName;

        /// <summary>
        /// Creates the centre frequency, span, reference level and selected port, the trigger, the list of acquisitions,
        /// the limit line, the reference level from the peak, the reference waveform and the de-embedding table, at the
        /// driver defaults. The reference waveform's file comes before its download, which reads it.
        /// </summary>
        public IEnumerable<IDriverAttribute> CreateModeAttributes(string mode, AttributeCreationInfo attributeCreationInfo)
        {
            return new IDriverAttribute[]
            {
                new DriverDoubleAttribute(SpecAn.CenterFrequency, "Center Frequency", "Frequency", Units.Hertz, 1e6, 6e9, (double)SpecAn.Defaults[SpecAn.CenterFrequency]),
                new DriverDoubleAttribute(SpecAn.Span, "Span", "Frequency", Units.Hertz, 1e3, 1e9, (double)SpecAn.Defaults[SpecAn.Span]),
                new DriverDoubleAttribute(SpecAn.ReferenceLevel, "Reference Level", "Amplitude", Units.dBm, -130, 30, (double)SpecAn.Defaults[SpecAn.ReferenceLevel]),
                new DriverPortAttribute(SpecAn.SelectedPorts, "Selected Port", "Instrument", new[] { SpecAn.DefaultPort }, (string)SpecAn.Defaults[SpecAn.SelectedPorts]),
                new DriverEnumAttribute(SpecAn.TriggerType, "Trigger Type", "Trigger", new Dictionary<long, string> { { 0, "None" }, { 1, "Digital Edge" }, { 2, "Software" } }, (long)SpecAn.Defaults[SpecAn.TriggerType]),
                new DriverBooleanAttribute(SpecAn.ForceTrigger, "Force Trigger", "Trigger", false),
                new DriverDoubleArrayAttribute(SpecAn.ListFrequencies, "Frequencies", "List", 1e6, 6e9, (double[])SpecAn.Defaults[SpecAn.ListFrequencies], (double)SpecAn.Defaults[SpecAn.CenterFrequency]),
                new DriverDoubleArrayAttribute(SpecAn.ListReferenceLevels, "Reference Levels", "List", -130, 30, (double[])SpecAn.Defaults[SpecAn.ListReferenceLevels], (double)SpecAn.Defaults[SpecAn.ReferenceLevel]),
                new DriverDoubleArrayAttribute(SpecAn.LimitLine, "Limit Line", "Amplitude", -200, 30, (double[])SpecAn.Defaults[SpecAn.LimitLine], (double)SpecAn.Defaults[SpecAn.ReferenceLevel]),
                new DriverActionAttribute(SpecAn.ReferenceLevelFromPeak, "Reference Level From Peak", "Amplitude"),
                new DriverStringAttribute(SpecAn.ReferenceWaveformFile, "Reference Waveform File", "Reference Waveform", (string)SpecAn.Defaults[SpecAn.ReferenceWaveformFile]),
                new DriverBooleanAttribute(SpecAn.ReferenceWaveformIdleDurationPresent, "Idle Duration Present", "Reference Waveform", (bool)SpecAn.Defaults[SpecAn.ReferenceWaveformIdleDurationPresent]),
                new DriverEnumAttribute(SpecAn.ReferenceWaveformSignalType, "Signal Type", "Reference Waveform", new Dictionary<long, string> { { 0, "Modulated" }, { 1, "Tones" } }, (long)SpecAn.Defaults[SpecAn.ReferenceWaveformSignalType]),
                new DriverBooleanAttribute(SpecAn.ReferenceWaveformDownload, "Load Reference Waveform", "Reference Waveform", false),
                new DriverTableAttribute(SpecAn.DeembeddingTable, "Active Table", "De-embedding", new[] { (string)SpecAn.Defaults[SpecAn.DeembeddingTable] }, (string)SpecAn.Defaults[SpecAn.DeembeddingTable]),
                new DriverBooleanAttribute(SpecAn.DeembeddingApplied, "De-embedding Applied", "De-embedding", false),
            };
        }

        /// <summary>
        /// Creates the carriers, one at first, each with its offset from the centre frequency and its bandwidth.
        /// </summary>
        public IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(string mode, IEnumerable<IDriverAttribute> modeAttributes)
        {
            var count = (long)SpecAn.Defaults[SpecAn.CarrierCount];
            return new[]
            {
                RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                    new DriverIntegerAttribute(SpecAn.CarrierCount, "Carriers", "Carrier", 1, 4, count, false),
                    new DriverEnumAttribute(SpecAn.CarrierIndex, "Carrier", "Carrier", new Dictionary<long, string> { { 0, "0" } }, (long)SpecAn.Defaults[SpecAn.CarrierIndex]),
                    (parent, index) => RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                        new List<IDriverAttribute>
                        {
                            new DriverDoubleAttribute(SpecAn.CarrierOffset, "Offset Frequency", "Carrier", Units.Hertz, -500e6, 500e6, (double)SpecAn.Defaults[SpecAn.CarrierOffset], false, SpecAn.CarrierSelector(index)),
                            new DriverDoubleAttribute(SpecAn.CarrierBandwidth, "Bandwidth", "Carrier", Units.Hertz, 1e3, 1e9, (double)SpecAn.Defaults[SpecAn.CarrierBandwidth], false, SpecAn.CarrierSelector(index)),
                        },
                        new List<IRepeatedAttributesCollection>())),
            };
        }

        /// <inheritdoc />
        public IModeSettingsPanel CreateModeSettingsPanel(string mode)
        {
            return new ModeSettingsPanel(mode);
        }

        /// <summary>
        /// Creates the spectrum measurement and the power measurement; the transmit power mode has the power measurement only.
        /// </summary>
        public IEnumerable<IMeasurement> CreateMeasurements(string mode, IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            var power = new PowerMeasurement(modeAttributes, modeMarkerCollection, attributeCreationInfo);
            return mode == SpecAn.TxpModeName
                ? new IMeasurement[] { power }
                : new IMeasurement[] { new SpectrumMeasurement(modeAttributes, modeMarkerCollection, attributeCreationInfo), power };
        }

        /// <summary>
        /// Returns none: every default of the mode is the driver's.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Returns none: the session holds every setting of the mode.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetSFPOnlyAttributesThatParticipateInExchangeConfiguration(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Does nothing: the mode has no settings of the front end only.
        /// </summary>
        public void ResetUIOnlyAttributes(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, AttributeResetReason attributeResetReason)
        {
        }

        /// <summary>
        /// Returns the mode settings among <paramref name="attributes"/>.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes)
        {
            return attributes.Where(attribute => ModeSettingTags.Contains(attribute.Tag)).ToList();
        }

        /// <summary>
        /// Returns the selected port: another port is another signal path, so the whole configuration is read back.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesInvalidatingConfiguration(string mode, IDictionary<string, IDriverAttribute> modeAttributesByTag)
        {
            return new IAttribute[] { modeAttributesByTag[SpecAn.SelectedPorts] };
        }

        /// <summary>
        /// Creates the markers of the spectrum analysis mode, all off at first, each with its type, trace, location,
        /// reference marker, fixed reference and peak search; the transmit power mode has no spectrum, so no markers.
        /// </summary>
        public IMarkerCollection CreateModeMarkerCollection(string mode)
        {
            if (mode == SpecAn.TxpModeName)
            {
                return MarkerCollectionFactory.CreateDefaultMarkerCollection();
            }

            var count = (long)SpecAn.Defaults[SpecAn.MarkerCount];
            var markers = Enumerable.Range(0, (int)count).ToDictionary(marker => (long)marker, marker => marker.ToString(CultureInfo.InvariantCulture));
            var types = new Dictionary<long, string> { { (long)MarkerType.Off, "Off" }, { (long)MarkerType.Normal, "Normal" }, { (long)MarkerType.Delta, "Delta" } };
            var traces = new Dictionary<long, string> { { 0, "Spectrum" } };
            return MarkerCollectionFactory.CreateMarkerCollection(
                new DriverIntegerAttribute(SpecAn.MarkerCount, "Markers", "Marker", count, count, count, true),
                new DriverEnumAttribute(SpecAn.MarkerIndex, "Marker", "Marker", markers, (long)SpecAn.Defaults[SpecAn.MarkerIndex]),
                (parent, index) =>
                {
                    var selector = SpecAn.MarkerSelector(index);
                    var type = new DriverEnumAttribute(SpecAn.MarkerType, "Type", "Marker", types, (long)SpecAn.Defaults[SpecAn.MarkerType], selector);
                    return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                        new List<IDriverAttribute>
                        {
                            type,
                            new DriverEnumAttribute(SpecAn.MarkerTrace, "Trace", "Marker", traces, (long)SpecAn.Defaults[SpecAn.MarkerTrace], selector),
                            new DriverDoubleAttribute(SpecAn.MarkerX, "X", "Marker", Units.Hertz, -6e9, 6e9, (double)SpecAn.Defaults[SpecAn.MarkerX], false, selector, type),
                            new DriverDoubleAttribute(SpecAn.MarkerY, "Y", "Marker", Units.None, double.NegativeInfinity, double.PositiveInfinity, 0, true, selector, type),
                            new DriverEnumAttribute(SpecAn.MarkerReference, "Reference Marker", "Marker", markers, (long)SpecAn.Defaults[SpecAn.MarkerReference], selector),
                            new DriverBooleanAttribute(SpecAn.MarkerFixedReferenceDelta, "Fixed Reference", "Marker", (bool)SpecAn.Defaults[SpecAn.MarkerFixedReferenceDelta], selector),
                            new DriverPeakSearchAttribute(SpecAn.MarkerPeakSearch, "Peak Search", "Marker", selector),
                        },
                        new List<IRepeatedAttributesCollection>());
                },
                SpecAn.MarkerPeakSearch,
                SpecAn.MarkerType,
                SpecAn.MarkerX,
                SpecAn.MarkerY,
                SpecAn.MarkerTrace,
                SpecAn.MarkerReference,
                SpecAn.MarkerFixedReferenceDelta,
                new DriverBooleanAttribute(SpecAn.PeakThresholdEnabled, "Peak Threshold Enabled", "Marker", (bool)SpecAn.Defaults[SpecAn.PeakThresholdEnabled]),
                new DriverDoubleAttribute(SpecAn.PeakThreshold, "Peak Threshold", "Marker", Units.None, -200, 30, (double)SpecAn.Defaults[SpecAn.PeakThreshold]),
                new DriverBooleanAttribute(SpecAn.PeakExcursionEnabled, "Peak Excursion Enabled", "Marker", (bool)SpecAn.Defaults[SpecAn.PeakExcursionEnabled]),
                new DriverDoubleAttribute(SpecAn.PeakExcursion, "Peak Excursion", "Marker", Units.None, 0, 100, (double)SpecAn.Defaults[SpecAn.PeakExcursion]));
        }

        /// <inheritdoc />
        public string GetModeDisplayName(string mode)
        {
            return mode == SpecAn.TxpModeName ? "Transmit Power" : "Spectrum Analysis";
        }

        /// <inheritdoc />
        public string GetModeShortDisplayName(string modeName)
        {
            return modeName;
        }

        /// <inheritdoc />
        public IEnumerable<string> GetSupportedMeasurements(string modeName)
        {
            return modeName == SpecAn.TxpModeName ? new[] { SpecAn.Power } : new[] { SpecAn.Spectrum, SpecAn.Power };
        }

        /// <summary>
        /// Returns true: the session keeps the IQ record of each acquisition.
        /// </summary>
        public bool IsCaptureRawIQDataSupported(string mode)
        {
            return true;
        }

        /// <summary>
        /// Returns true for the spectrum analysis mode, whose session imports the settings of a generation configuration.
        /// </summary>
        public bool IsImportGenerationConfigurationFileSupported(string mode)
        {
            return mode == SpecAn.ModeName;
        }

        /// <summary>
        /// Returns the mode settings, in the order they are written to a capture.
        /// </summary>
        public IEnumerable<string> GetDataCaptureConfigurationAttributesTag(string mode)
        {
            return ModeSettingTags;
        }

        /// <inheritdoc />
        public string GetSelectedPortAttributeTag(string mode)
        {
            return SpecAn.SelectedPorts;
        }

        /// <inheritdoc />
        public bool IsSelectedPortSupported(string mode)
        {
            return true;
        }

        /// <summary>
        /// Returns false: the session acquires only what is enabled.
        /// </summary>
        public bool IsForceAllTracesEnabledSupported(string mode)
        {
            return false;
        }
    }
}
