// Stand-in for the driver layer's spectrum analysis mode: its name, the tags of its settings and results, and
// the defaults the driver session starts from; also the name of the transmit power mode, which shares them.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// The spectrum analysis mode of the driver session.
    /// </summary>
    public static class SpecAn
    {
        /// <summary>
        /// The mode name.
        /// </summary>
        public const string ModeName = "SpecAn";

        /// <summary>
        /// The name of the transmit power mode, which has the settings of this mode and only its power measurement.
        /// </summary>
        public const string TxpModeName = "TXP";

        /// <summary>
        /// The centre frequency in Hz.
        /// </summary>
        public const string CenterFrequency = "CenterFrequency";

        /// <summary>
        /// The span in Hz.
        /// </summary>
        public const string Span = "Span";

        /// <summary>
        /// The reference level in dBm.
        /// </summary>
        public const string ReferenceLevel = "ReferenceLevel";

        /// <summary>
        /// The selected RF port, by name.
        /// </summary>
        public const string SelectedPorts = "SelectedPorts";

        /// <summary>
        /// The name of the spectrum measurement.
        /// </summary>
        public const string Spectrum = "Spectrum";

        /// <summary>
        /// Whether the spectrum measurement is enabled.
        /// </summary>
        public const string SpectrumEnabled = "Spectrum.Enabled";

        /// <summary>
        /// The power units of the spectrum: 0 for dBm, 1 for dBm/Hz.
        /// </summary>
        public const string SpectrumPowerUnits = "Spectrum.PowerUnits";

        /// <summary>
        /// The acquired spectrum.
        /// </summary>
        public const string SpectrumTrace = "Spectrum.Trace";

        /// <summary>
        /// The frequency of the highest spectrum bin in Hz.
        /// </summary>
        public const string PeakFrequency = "Spectrum.PeakFrequency";

        /// <summary>
        /// The level of the highest spectrum bin, in the spectrum's power units.
        /// </summary>
        public const string PeakPower = "Spectrum.PeakPower";

        /// <summary>
        /// The name of the power measurement.
        /// </summary>
        public const string Power = "Power";

        /// <summary>
        /// Whether the power measurement is enabled.
        /// </summary>
        public const string PowerEnabled = "Power.Enabled";

        /// <summary>
        /// The mean power of the acquired IQ record in dBm.
        /// </summary>
        public const string AveragePower = "Power.AveragePower";

        /// <summary>
        /// The number of markers.
        /// </summary>
        public const string MarkerCount = "Marker.Count";

        /// <summary>
        /// The marker whose settings are shown.
        /// </summary>
        public const string MarkerIndex = "Marker.Index";

        /// <summary>
        /// The type of a marker: 0 off, 1 normal, 3 delta.
        /// </summary>
        public const string MarkerType = "Marker.Type";

        /// <summary>
        /// The trace a marker is on.
        /// </summary>
        public const string MarkerTrace = "Marker.Trace";

        /// <summary>
        /// The frequency of a marker in Hz; for a delta marker, its offset from its reference marker.
        /// </summary>
        public const string MarkerX = "Marker.X";

        /// <summary>
        /// The level of the spectrum at a marker; for a delta marker, its difference from its reference marker.
        /// </summary>
        public const string MarkerY = "Marker.Y";

        /// <summary>
        /// The reference marker of a delta marker.
        /// </summary>
        public const string MarkerReference = "Marker.Reference";

        /// <summary>
        /// Whether a delta marker's reference stays fixed.
        /// </summary>
        public const string MarkerFixedReferenceDelta = "Marker.FixedReferenceDelta";

        /// <summary>
        /// The peak search a marker performs when it is written.
        /// </summary>
        public const string MarkerPeakSearch = "Marker.PeakSearch";

        /// <summary>
        /// Whether peak search ignores peaks below the threshold.
        /// </summary>
        public const string PeakThresholdEnabled = "Marker.PeakThresholdEnabled";

        /// <summary>
        /// The level below which peak search ignores peaks.
        /// </summary>
        public const string PeakThreshold = "Marker.PeakThreshold";

        /// <summary>
        /// Whether peak search ignores peaks that fall less than the excursion on either side before a higher level.
        /// </summary>
        public const string PeakExcursionEnabled = "Marker.PeakExcursionEnabled";

        /// <summary>
        /// The fall in dB a peak needs on each side to count.
        /// </summary>
        public const string PeakExcursion = "Marker.PeakExcursion";

        /// <summary>
        /// What starts an acquisition: 0 none, so it starts at once, 1 a digital edge, 2 a software trigger; with a
        /// trigger the acquisition waits for it.
        /// </summary>
        public const string TriggerType = "Trigger.Type";

        /// <summary>
        /// The trigger sent to the session by hand, which starts a waiting acquisition.
        /// </summary>
        public const string ForceTrigger = "Trigger.Force";

        /// <summary>
        /// The number of carriers.
        /// </summary>
        public const string CarrierCount = "Carrier.Count";

        /// <summary>
        /// The carrier whose settings are shown.
        /// </summary>
        public const string CarrierIndex = "Carrier.Index";

        /// <summary>
        /// The offset of a carrier's centre from the centre frequency in Hz.
        /// </summary>
        public const string CarrierOffset = "Carrier.OffsetFrequency";

        /// <summary>
        /// The bandwidth of a carrier in Hz.
        /// </summary>
        public const string CarrierBandwidth = "Carrier.Bandwidth";

        /// <summary>
        /// The carrier whose results are shown.
        /// </summary>
        public const string CarrierResultIndex = "Power.CarrierIndex";

        /// <summary>
        /// The power of the acquired spectrum within a carrier's band in dBm.
        /// </summary>
        public const string CarrierPower = "Power.CarrierPower";

        /// <summary>
        /// The number of adjacent channels of each carrier: the lower and the upper one.
        /// </summary>
        public const string AdjacentCount = "Power.AdjacentCount";

        /// <summary>
        /// The adjacent channel whose result is shown.
        /// </summary>
        public const string AdjacentIndex = "Power.AdjacentIndex";

        /// <summary>
        /// The power of the acquired spectrum within an adjacent channel, a carrier's bandwidth below or above it, in dBm.
        /// </summary>
        public const string AdjacentPower = "Power.AdjacentPower";

        /// <summary>
        /// The frequencies of the list of acquisitions in Hz.
        /// </summary>
        public const string ListFrequencies = "List.Frequencies";

        /// <summary>
        /// The reference levels of the list of acquisitions in dBm.
        /// </summary>
        public const string ListReferenceLevels = "List.ReferenceLevels";

        /// <summary>
        /// The levels of the limit line across the span in dBm.
        /// </summary>
        public const string LimitLine = "LimitLine";

        /// <summary>
        /// Sets the reference level to the peak power of the last acquisition.
        /// </summary>
        public const string ReferenceLevelFromPeak = "ReferenceLevelFromPeak";

        /// <summary>
        /// The file of the reference waveform.
        /// </summary>
        public const string ReferenceWaveformFile = "ReferenceWaveform.File";

        /// <summary>
        /// Whether the reference waveform has idle time between its bursts.
        /// </summary>
        public const string ReferenceWaveformIdleDurationPresent = "ReferenceWaveform.IdleDurationPresent";

        /// <summary>
        /// The signal of the reference waveform: 0 modulated, 1 tones.
        /// </summary>
        public const string ReferenceWaveformSignalType = "ReferenceWaveform.SignalType";

        /// <summary>
        /// Loads the reference waveform from its file into the session.
        /// </summary>
        public const string ReferenceWaveformDownload = "ReferenceWaveform.Download";

        /// <summary>
        /// The de-embedding table that a loaded S2P file fills, as calibration plane and table name.
        /// </summary>
        public const string DeembeddingTable = "Deembedding.ActiveTable";

        /// <summary>
        /// Whether an S2P file was loaded into the active de-embedding table of the selected port.
        /// </summary>
        public const string DeembeddingApplied = "Deembedding.Applied";

        /// <summary>
        /// The port every device of the stand-in offers.
        /// </summary>
        public const string DefaultPort = "rf0";

        /// <summary>
        /// The value of each setting before anything is written to the session.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { CenterFrequency, 1e9 },
            { Span, 10e6 },
            { ReferenceLevel, 0.0 },
            { SelectedPorts, DefaultPort },
            { SpectrumEnabled, true },
            { SpectrumPowerUnits, 0L },
            { PowerEnabled, true },
            { MarkerCount, 4L },
            { MarkerIndex, 0L },
            { MarkerType, 0L },
            { MarkerTrace, 0L },
            { MarkerX, 1e9 },
            { MarkerReference, 0L },
            { MarkerFixedReferenceDelta, false },
            { MarkerPeakSearch, RFSigAn.MarkerPeakSearch.DoNothing },
            { PeakThresholdEnabled, false },
            { PeakThreshold, -100.0 },
            { PeakExcursionEnabled, false },
            { PeakExcursion, 6.0 },
            { TriggerType, 0L },
            { CarrierCount, 1L },
            { CarrierIndex, 0L },
            { CarrierOffset, 0.0 },
            { CarrierBandwidth, 1e6 },
            { ListFrequencies, new[] { 1e9 } },
            { ListReferenceLevels, new[] { 0.0 } },
            { LimitLine, new[] { 0.0 } },
            { ReferenceWaveformFile, string.Empty },
            { ReferenceWaveformIdleDurationPresent, false },
            { ReferenceWaveformSignalType, 0L },
            { DeembeddingTable, "Plane1/Table1" },
        };

        /// <summary>
        /// Gets the selector of the marker with the index, under which the session keeps that marker's settings.
        /// </summary>
        public static string MarkerSelector(int marker) => "marker" + marker;

        /// <summary>
        /// Gets the selector of the carrier with the index, under which the session keeps that carrier's settings and results.
        /// </summary>
        public static string CarrierSelector(int carrier) => "carrier" + carrier;

        /// <summary>
        /// Gets the selector of an adjacent channel of a carrier: 0 the lower one, 1 the upper one.
        /// </summary>
        public static string AdjacentSelector(int carrier, int adjacent) => CarrierSelector(carrier) + "/adjacent" + adjacent;
    }
}
