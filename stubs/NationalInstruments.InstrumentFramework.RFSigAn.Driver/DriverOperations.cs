// Stand-in for the driver layer's session: holds the settings written to it per mode, acquires a tone at the
// configured centre frequency and level, or reads a raw IQ file, and hands back the spectrum, the powers, the markers'
// levels and the raw IQ record computed from that record and those settings. Sessions on the same device share it:
// one in monitor mode reads the last acquisition of another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A driver session on one device. Settings are kept per loaded mode; an acquisition computes its results from
    /// the settings of the active mode and completes at once.
    /// </summary>
    public sealed class DriverOperations : IDriverOperations
    {
        private const int SpectrumPoints = 1001;
        private const int IQSamples = 1000;
        private const double ResolutionBandwidthsPerSpan = 100;
        private const double IQSampleRatePerSpan = 1.25;
        private const double NoiseDensity = -160;
        private const double Impedance = 50;

        private readonly Dictionary<string, Dictionary<string, object>> _settings = new Dictionary<string, Dictionary<string, object>>();
        private readonly Dictionary<string, Dictionary<string, object>> _results = new Dictionary<string, Dictionary<string, object>>();
        private GrpcDeviceServerIdentifier _server;
        private bool _sessionOpen;
        private MeasurementStatus _status = MeasurementStatus.Idle;
        private ComplexWaveform<ComplexSingle> _rawIQData;
        private readonly Dictionary<string, (double Frequency, Complex[] SParameters)[]> _deembeddingTables = new Dictionary<string, (double Frequency, Complex[] SParameters)[]>();
        private string _activeMode;
        private Device _device;
        private Acquisition _snapshot;
        private Acquisition _read;
        private Acquisition _lastRead;

        /// <summary>
        /// Creates a session that will be opened on <paramref name="server"/>.
        /// </summary>
        public DriverOperations(GrpcDeviceServerIdentifier server)
        {
            this._server = server;
        }

        /// <summary>
        /// Gets the active mode, or during a monitor read the mode of the acquisition read.
        /// </summary>
        public string ActiveMode => this._read?.Mode ?? this._activeMode;

        /// <summary>
        /// Gets whether the last acquisition of the active mode completed and left results, or a monitor read is on.
        /// </summary>
        public bool ResultsAvailable => this._read != null || (this._status == MeasurementStatus.Completed && this.CachedResultAvailable);

        /// <summary>
        /// Gets whether the session is open, so it can acquire.
        /// </summary>
        public bool CanAcquire => this._sessionOpen;

        /// <summary>
        /// Gets whether the session is open, so it can be queried.
        /// </summary>
        public bool CanQuery => this._sessionOpen;

        /// <summary>
        /// Gets the version of the driver layer.
        /// </summary>
        public string DriverVersion => typeof(DriverOperations).Assembly.GetName().Version.ToString();

        /// <summary>
        /// Gets whether results of an earlier acquisition of the active mode are kept.
        /// </summary>
        public bool CachedResultAvailable => this.ActiveMode != null && this._results.ContainsKey(this.ActiveMode);

        /// <summary>
        /// Gets whether the session acquires every trace even when it is not shown.
        /// </summary>
        public bool ForceAllTracesEnabled { get; private set; }

        /// <summary>
        /// Opens the session on the server and on the device of the first source unless it is already open.
        /// </summary>
        public void InitializeSessionIfNecessaryForStandaloneMode(GrpcDeviceServerIdentifier serverIdentifier, IEnumerable<SourceIdentificationInformation> sourceIdentificationInformations, SessionType preferredSessionType, DataSource dataSource)
        {
            if (!this._sessionOpen)
            {
                this._server = serverIdentifier;
                this._device = Device.Open(serverIdentifier, sourceIdentificationInformations.First().DeviceName);
                this._sessionOpen = true;
            }
        }

        /// <summary>
        /// Aborts the acquisition when one is in progress.
        /// </summary>
        public void AbortConditionally()
        {
            if (this._status == MeasurementStatus.InProgress)
            {
                this.Abort();
            }
        }

        /// <summary>
        /// Aborts the acquisition.
        /// </summary>
        public void Abort()
        {
            this._status = MeasurementStatus.Idle;
        }

        /// <summary>
        /// Acquires with the settings of the active mode: a tone at the centre frequency whose power is the reference
        /// level, over a noise floor. The enabled measurements compute their results from it. With a trigger set, the
        /// acquisition then waits for the trigger.
        /// </summary>
        public void Initiate()
        {
            if (!this._sessionOpen || this.ActiveMode == null)
            {
                throw new InvalidOperationException("The session is not open or has no active mode.");
            }

            this.Analyze(AcquireIQ((double)this.Read(SpecAn.ReferenceLevel), (double)this.Read(SpecAn.Span)));
        }

        /// <summary>
        /// Analyses the IQ record of a raw IQ capture file as <see cref="Initiate"/> analyses its own; false, with
        /// nothing analysed, when the file is missing or unreadable or the session has no active mode.
        /// </summary>
        public bool TryAnalyzeFromFile(string filename)
        {
            if (!this._sessionOpen || this.ActiveMode == null || !TdmsIQFile.TryRead(filename, out var record))
            {
                return false;
            }

            this.Analyze(record);
            return true;
        }

        /// <summary>
        /// Computes the results of the enabled measurements from the IQ record: its mean power, and the spectrum of a
        /// tone of that power at the centre frequency. Without a trigger to wait for, the acquisition completes.
        /// </summary>
        private void Analyze(ComplexWaveform<ComplexSingle> record)
        {
            this._status = MeasurementStatus.InProgress;
            var centerFrequency = (double)this.Read(SpecAn.CenterFrequency);
            var span = (double)this.Read(SpecAn.Span);
            var meanSquare = record.GetRawData().Average(sample => (double)sample.Magnitude * sample.Magnitude);
            var power = (10 * Math.Log10(meanSquare / Impedance)) + 30;
            var results = new Dictionary<string, object>();
            this._rawIQData = record;
            if ((bool)this.Read(SpecAn.SpectrumEnabled))
            {
                var spectrum = AcquireSpectrum(centerFrequency, span, power, (long)this.Read(SpecAn.SpectrumPowerUnits) == 1);
                var peakIndex = Array.IndexOf(spectrum.Samples, spectrum.Samples.Max());
                results[SpecAn.SpectrumTrace] = spectrum;
                results[SpecAn.PeakFrequency] = spectrum.StartFrequency + (peakIndex * spectrum.FrequencyIncrement);
                results[SpecAn.PeakPower] = (double)spectrum.Samples[peakIndex];
            }

            this._results[this.ActiveMode] = results;
            this.UpdateMarkers();

            if ((bool)this.Read(SpecAn.PowerEnabled))
            {
                results[SpecAn.AveragePower] = power;
                this.MeasureCarriers(results, centerFrequency, span, power);
            }

            if ((long)this.Read(SpecAn.TriggerType) == 0)
            {
                this.Complete();
            }
        }

        /// <summary>
        /// Completes the acquisition of the active mode, which becomes the device's last.
        /// </summary>
        private void Complete()
        {
            this._status = MeasurementStatus.Completed;
            this._device?.Complete(new Acquisition(this, this.ActiveMode, this._settings[this.ActiveMode], this._results[this.ActiveMode]));
        }

        /// <summary>
        /// Reports the state of the last acquisition.
        /// </summary>
        public void CheckMeasurementStatus(out MeasurementStatus measurementStatus)
        {
            measurementStatus = this._status;
        }

        /// <summary>
        /// Reports whether the acquisition completed; acquisitions complete when they start, so nothing is waited for.
        /// </summary>
        public void WaitForAcquisitionComplete(double timeout, out bool completed)
        {
            completed = this._status == MeasurementStatus.Completed;
        }

        /// <summary>
        /// Makes the mode active, loading it with the driver defaults when it is not loaded.
        /// </summary>
        public void UpdateMode(string currentMode)
        {
            if (!this._settings.ContainsKey(currentMode))
            {
                this._settings[currentMode] = new Dictionary<string, object>();
            }

            this._activeMode = currentMode;
        }

        /// <summary>
        /// Loads the mode with the driver defaults, replacing its settings, and makes it active.
        /// </summary>
        public void EnableModeWithDefaultSignal(string mode)
        {
            this._settings[mode] = new Dictionary<string, object>();
            this._results.Remove(mode);
            this._activeMode = mode;
        }

        /// <summary>
        /// Drops the sessions of every mode with their results; the settings stay on the device, so the modes
        /// read them back when they are configured again.
        /// </summary>
        public void RemoveAllModes()
        {
            this._results.Clear();
            this._activeMode = null;
            this._status = MeasurementStatus.Idle;
        }

        /// <summary>
        /// Writes to the active mode the settings of the active mode of a file written by
        /// <see cref="ExportConfiguration"/>; a missing file throws <see cref="FileNotFoundException"/>.
        /// </summary>
        public int ImportGenerationConfiguration(string filePath)
        {
            var configuration = JObject.Parse(File.ReadAllText(filePath));
            foreach (var setting in ((JObject)configuration["Modes"][(string)configuration["ActiveMode"]]).Properties())
            {
                this._settings[this.ActiveMode][setting.Name] = ((JValue)setting.Value).Value;
            }

            return 0;
        }

        /// <summary>
        /// Loads the modes and settings from a file written by <see cref="ExportConfiguration"/>; the file holds no
        /// settings of the front end only, so <paramref name="sfpOnlyAttributesString"/> is empty.
        /// </summary>
        public int ImportConfigurationFile(string filePath, out string sfpOnlyAttributesString)
        {
            this.LoadAllForRevert(filePath);
            sfpOnlyAttributesString = string.Empty;
            return 0;
        }

        /// <summary>
        /// Writes the modes and settings to a file that <see cref="LoadAllForRevert"/> reads back.
        /// </summary>
        public void SaveAllForRevert(string filePath)
        {
            File.WriteAllText(filePath, this.CreateConfiguration().ToString());
        }

        /// <summary>
        /// Replaces the modes and settings with those of a file written by <see cref="SaveAllForRevert"/>.
        /// </summary>
        public void LoadAllForRevert(string filePath)
        {
            var configuration = JObject.Parse(File.ReadAllText(filePath));
            this.RemoveAllModes();
            this._settings.Clear();
            foreach (var mode in ((JObject)configuration["Modes"]).Properties())
            {
                this._settings[mode.Name] = ((JObject)mode.Value).Properties().ToDictionary(setting => setting.Name, setting => setting.Value is JValue value ? value.Value : setting.Value.ToObject<double[]>());
            }

            this._activeMode = (string)configuration["ActiveMode"];
        }

        /// <summary>
        /// Writes the modes and settings to the file, or returns them when the path is empty.
        /// </summary>
        public void ExportConfiguration(string configurationFilePath, out string configurationString, out string configurationFormatString)
        {
            configurationString = this.CreateConfiguration().ToString();
            configurationFormatString = "JSON";
            if (!string.IsNullOrEmpty(configurationFilePath))
            {
                File.WriteAllText(configurationFilePath, configurationString);
            }
        }

        /// <summary>
        /// Gets the active mode.
        /// </summary>
        public string GetActiveModeInSession()
        {
            return this.ActiveMode;
        }

        /// <summary>
        /// Gets the loaded modes.
        /// </summary>
        public IEnumerable<string> GetLoadedModesInSession()
        {
            return this._settings.Keys.ToList();
        }

        /// <summary>
        /// Returns every loaded mode to the driver defaults and drops the results.
        /// </summary>
        public void ResetSession()
        {
            foreach (var settings in this._settings.Values)
            {
                settings.Clear();
            }

            this._results.Clear();
            this._rawIQData = null;
            this._status = MeasurementStatus.Idle;
        }

        /// <summary>
        /// Clears the session's warnings; the stand-in session raises none.
        /// </summary>
        public void ClearWarnings()
        {
        }

        /// <summary>
        /// Gets whether the last acquisition completed.
        /// </summary>
        public bool IsMeasurementDone()
        {
            return this._status == MeasurementStatus.Completed;
        }

        /// <summary>
        /// Takes the last acquisition of another session on the device as the snapshot to read next when it was not
        /// read yet and passes the filter.
        /// </summary>
        public void PollForMonitorModeSnapshots(IMonitorModeFilter monitorModeFilter)
        {
            var last = this._device?.LastAcquisition;
            if (last != null && last.Session != this && last != this._lastRead && last.Passes(monitorModeFilter))
            {
                this._snapshot = last;
            }
        }

        /// <summary>
        /// Starts reading the snapshot polled, a completed acquisition, when there is one: until
        /// <see cref="EndMonitorModeRead"/> the session answers with its mode, settings and results.
        /// </summary>
        public bool TryStartMonitorModeRead(IMonitorModeFilter monitorModeFilter, out bool validated)
        {
            this._read = this._snapshot;
            validated = this._read != null;
            return validated;
        }

        /// <summary>
        /// Ends the monitor read; the snapshot read is not read again.
        /// </summary>
        public void EndMonitorModeRead()
        {
            this._lastRead = this._read;
            this._read = null;
            this._snapshot = null;
        }

        /// <summary>
        /// Sets whether every trace is acquired.
        /// </summary>
        public void ConfigureForceAllTracesEnabled(bool forceAllTracesEnabled)
        {
            this.ForceAllTracesEnabled = forceAllTracesEnabled;
        }

        /// <summary>
        /// Reads the S-parameters of the .s2p file and keeps them as the table of the port, calibration plane and table
        /// name given; a missing file throws <see cref="FileNotFoundException"/>.
        /// </summary>
        public void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters)
        {
            var key = deembeddingParameters.Port + "/" + deembeddingParameters.CalibrationPlaneName + "/" + deembeddingParameters.TableName;
            this._deembeddingTables[key] = S2pFile.Read(deembeddingParameters.S2pFilePath);
        }

        /// <summary>
        /// Gets the ports of the device.
        /// </summary>
        public IEnumerable<string> GetAvailablePorts()
        {
            return new[] { SpecAn.DefaultPort };
        }

        /// <summary>
        /// Stops monitoring: the snapshot polled and not read yet is dropped.
        /// </summary>
        public void UnregisterForMonitoringSnapshots(GrpcDeviceServerIdentifier serverIdentifier, string resourceName)
        {
            this._snapshot = null;
        }

        /// <summary>
        /// Closes the session when it is open on that server.
        /// </summary>
        public void UnregisterServer(GrpcDeviceServerIdentifier serverIdentifier)
        {
            if (this._server?.Address == serverIdentifier?.Address)
            {
                this._sessionOpen = false;
            }
        }

        /// <summary>
        /// Describes the session: its active mode, which holds a signal configuration, and the loaded modes.
        /// </summary>
        public ISessionConfiguration GetSessionConfiguration()
        {
            return new SessionConfiguration(this.ActiveMode, this.GetLoadedModesInSession());
        }

        /// <summary>
        /// Returns false: the sessions of the stand-in server have no priorities.
        /// </summary>
        public bool DoesHighPrioritySessionExist()
        {
            return false;
        }

        /// <summary>
        /// Hands back the IQ record of the last acquisition, or null when there is none.
        /// </summary>
        public int FetchRawIQData(ref ComplexWaveform<ComplexSingle> complexWaveform)
        {
            complexWaveform = this._rawIQData;
            return 0;
        }

        /// <summary>
        /// Does nothing: the stand-in device needs no calibration.
        /// </summary>
        public void SelfCalibrate(SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
        }

        /// <summary>
        /// Does nothing: the stand-in device needs no calibration.
        /// </summary>
        public void SelfCalibrateRange(SelfCalibrationRangeParameters rangeParameters, SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
        }

        /// <summary>
        /// Writes a setting of the active mode, of the part <paramref name="selector"/> names when it is given, and
        /// places the markers again. A peak search, a forced trigger, the reference level from the peak and the
        /// reference waveform's download are performed, not kept.
        /// </summary>
        internal void Write(string tag, object value, string selector = null)
        {
            if (tag == SpecAn.MarkerPeakSearch)
            {
                this.SearchPeak(selector, (MarkerPeakSearch)value);
            }
            else if (tag == SpecAn.ForceTrigger || tag == SpecAn.ReferenceLevelFromPeak || tag == SpecAn.ReferenceWaveformDownload)
            {
                this.Perform(tag, (bool)value);
            }
            else
            {
                this._settings[this.ActiveMode][Key(tag, selector)] = value;
            }

            this.UpdateMarkers();
        }

        /// <summary>
        /// Reads a setting or a result of the active mode, of the part <paramref name="selector"/> names when it is
        /// given, or during a monitor read of the acquisition read; a setting never written reads as its driver default.
        /// Whether de-embedding is applied is read from the tables loaded.
        /// </summary>
        internal bool TryRead(string tag, out object value, string selector = null)
        {
            if (tag == SpecAn.DeembeddingApplied)
            {
                value = this._deembeddingTables.ContainsKey(this.Read(SpecAn.SelectedPorts) + "/" + this.Read(SpecAn.DeembeddingTable));
                return true;
            }

            value = null;
            return this.ActiveMode != null
                && (((this._read?.Settings ?? this._settings.GetValueOrDefault(this.ActiveMode))?.TryGetValue(Key(tag, selector), out value) ?? false)
                    || ((this._read?.Results ?? this._results.GetValueOrDefault(this.ActiveMode))?.TryGetValue(Key(tag, selector), out value) ?? false)
                    || SpecAn.Defaults.TryGetValue(tag, out value));
        }

        /// <summary>
        /// Gets whether the setting was written in the active mode, or in the acquisition read, so it no longer holds
        /// the driver default.
        /// </summary>
        internal bool IsWritten(string tag, string selector = null)
        {
            return this.ActiveMode != null && ((this._read?.Settings ?? this._settings.GetValueOrDefault(this.ActiveMode))?.ContainsKey(Key(tag, selector)) ?? false);
        }

        private static string Key(string tag, string selector)
        {
            return selector == null ? tag : selector + "/" + tag;
        }

        private static int BinAt(Spectrum<float> spectrum, double frequency)
        {
            var bin = (int)Math.Round((frequency - spectrum.StartFrequency) / spectrum.FrequencyIncrement);
            return Math.Clamp(bin, 0, spectrum.Samples.Length - 1);
        }

        /// <summary>
        /// Gives each marker that is on its level: the spectrum's level at its frequency, less its reference marker's
        /// level for a delta marker. A marker that is off, or whose delta references loop, has none.
        /// </summary>
        private void UpdateMarkers()
        {
            if (!this._results.TryGetValue(this.ActiveMode, out var results) || !results.TryGetValue(SpecAn.SpectrumTrace, out var spectrum))
            {
                return;
            }

            var count = (long)this.Read(SpecAn.MarkerCount);
            for (var marker = 0; marker < count; marker++)
            {
                var selector = SpecAn.MarkerSelector(marker);
                results.Remove(Key(SpecAn.MarkerY, selector));
                if (this.TryLocateMarker((Spectrum<float>)spectrum, marker, (int)count, out _, out var level))
                {
                    var isDelta = (long)this.Read(SpecAn.MarkerType, selector) == (long)MarkerType.Delta;
                    var reference = (int)(long)this.Read(SpecAn.MarkerReference, selector);
                    var referenceLevel = 0.0;
                    if (!isDelta || this.TryLocateMarker((Spectrum<float>)spectrum, reference, (int)count, out _, out referenceLevel))
                    {
                        results[Key(SpecAn.MarkerY, selector)] = level - referenceLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the frequency of a marker that is on, adding a delta marker's offset to its reference marker's
        /// frequency, and the spectrum's level there; false for a marker that is off or at the end of
        /// <paramref name="hops"/> delta references.
        /// </summary>
        private bool TryLocateMarker(Spectrum<float> spectrum, int marker, int hops, out double frequency, out double level)
        {
            var selector = SpecAn.MarkerSelector(marker);
            var type = (long)this.Read(SpecAn.MarkerType, selector);
            frequency = (double)this.Read(SpecAn.MarkerX, selector);
            level = 0;
            if (type == (long)MarkerType.Off || hops == 0)
            {
                return false;
            }

            if (type == (long)MarkerType.Delta)
            {
                if (!this.TryLocateMarker(spectrum, (int)(long)this.Read(SpecAn.MarkerReference, selector), hops - 1, out var referenceFrequency, out _))
                {
                    return false;
                }

                frequency += referenceFrequency;
            }

            level = spectrum.Samples[BinAt(spectrum, frequency)];
            return true;
        }

        /// <summary>
        /// Moves the marker to a peak of the last spectrum: the highest bin, the next lower peak, or the nearest peak
        /// to the left or right. Peaks below the threshold, or that fall less than the excursion on either side before
        /// a higher level, are skipped when those are enabled; without a peak to go to the marker stays.
        /// </summary>
        private void SearchPeak(string selector, MarkerPeakSearch search)
        {
            if (search == MarkerPeakSearch.DoNothing
                || !this._results.TryGetValue(this.ActiveMode, out var results)
                || !results.TryGetValue(SpecAn.SpectrumTrace, out var value))
            {
                return;
            }

            var spectrum = (Spectrum<float>)value;
            var samples = spectrum.Samples;
            var count = (int)(long)this.Read(SpecAn.MarkerCount);
            var marker = Enumerable.Range(0, count).First(index => SpecAn.MarkerSelector(index) == selector);
            if (!this.TryLocateMarker(spectrum, marker, count, out var frequency, out var level))
            {
                return;
            }

            var threshold = (bool)this.Read(SpecAn.PeakThresholdEnabled) ? (double)this.Read(SpecAn.PeakThreshold) : double.NegativeInfinity;
            var excursion = (bool)this.Read(SpecAn.PeakExcursionEnabled) ? (double)this.Read(SpecAn.PeakExcursion) : 0;
            bool Falls(int peak, int step)
            {
                var lowest = samples[peak];
                for (var bin = peak + step; bin >= 0 && bin < samples.Length && samples[bin] <= samples[peak]; bin += step)
                {
                    lowest = Math.Min(lowest, samples[bin]);
                }

                return samples[peak] - lowest >= excursion;
            }

            var current = BinAt(spectrum, frequency);
            var peaks = Enumerable.Range(0, samples.Length)
                .Where(bin => (bin == 0 || samples[bin] > samples[bin - 1]) && (bin == samples.Length - 1 || samples[bin] >= samples[bin + 1]))
                .Where(bin => samples[bin] >= threshold && Falls(bin, -1) && Falls(bin, 1))
                .ToList();
            var found = search switch
            {
                MarkerPeakSearch.HighestPeak => peaks.OrderByDescending(bin => samples[bin]).Cast<int?>().FirstOrDefault(),
                MarkerPeakSearch.NextHighest => peaks.Where(bin => samples[bin] < level).OrderByDescending(bin => samples[bin]).Cast<int?>().FirstOrDefault(),
                MarkerPeakSearch.NextLeft => peaks.Where(bin => bin < current).Cast<int?>().LastOrDefault(),
                _ => peaks.Where(bin => bin > current).Cast<int?>().FirstOrDefault(),
            };
            if (found == null)
            {
                return;
            }

            var peakFrequency = spectrum.StartFrequency + (found.Value * spectrum.FrequencyIncrement);
            this._settings[this.ActiveMode][Key(SpecAn.MarkerX, selector)] = peakFrequency - (frequency - (double)this.Read(SpecAn.MarkerX, selector));
        }

        /// <summary>
        /// Performs an action written true: a forced trigger completes the acquisition waiting for its trigger, the
        /// reference level from the peak sets the reference level to the peak power of the last acquisition, and the
        /// download reads the reference waveform's file, which must exist.
        /// </summary>
        private void Perform(string tag, bool value)
        {
            if (!value)
            {
                return;
            }

            if (tag == SpecAn.ForceTrigger && this._status == MeasurementStatus.InProgress)
            {
                this.Complete();
            }
            else if (tag == SpecAn.ReferenceLevelFromPeak && this._results.TryGetValue(this.ActiveMode, out var results) && results.TryGetValue(SpecAn.PeakPower, out var peakPower))
            {
                this._settings[this.ActiveMode][SpecAn.ReferenceLevel] = peakPower;
            }
            else if (tag == SpecAn.ReferenceWaveformDownload)
            {
                File.ReadAllBytes((string)this.Read(SpecAn.ReferenceWaveformFile));
            }
        }

        /// <summary>
        /// Gives each carrier the power of the spectrum within its band, and its lower and upper adjacent channels, a
        /// bandwidth below and above it, the power within theirs. The bins in a band are added up and divided by the
        /// bins in the resolution filter's noise bandwidth, so a tone in the band counts once.
        /// </summary>
        private void MeasureCarriers(Dictionary<string, object> results, double centerFrequency, double span, double toneLevel)
        {
            var spectrum = AcquireSpectrum(centerFrequency, span, toneLevel, false);
            // The noise bandwidth of a Gaussian filter is sqrt(pi / (4 ln 2)) times its 3 dB bandwidth.
            var binsPerNoiseBandwidth = span / ResolutionBandwidthsPerSpan * Math.Sqrt(Math.PI / (4 * Math.Log(2))) / spectrum.FrequencyIncrement;
            double BandPower(double center, double bandwidth)
            {
                var power = Enumerable.Range(0, spectrum.Samples.Length)
                    .Where(bin => Math.Abs(spectrum.StartFrequency + (bin * spectrum.FrequencyIncrement) - center) <= bandwidth / 2)
                    .Sum(bin => Math.Pow(10, spectrum.Samples[bin] / 10));
                return 10 * Math.Log10(power / binsPerNoiseBandwidth);
            }

            var count = (long)this.Read(SpecAn.CarrierCount);
            for (var carrier = 0; carrier < count; carrier++)
            {
                var selector = SpecAn.CarrierSelector(carrier);
                var center = centerFrequency + (double)this.Read(SpecAn.CarrierOffset, selector);
                var bandwidth = (double)this.Read(SpecAn.CarrierBandwidth, selector);
                results[Key(SpecAn.CarrierPower, selector)] = BandPower(center, bandwidth);
                results[Key(SpecAn.AdjacentPower, SpecAn.AdjacentSelector(carrier, 0))] = BandPower(center - bandwidth, bandwidth);
                results[Key(SpecAn.AdjacentPower, SpecAn.AdjacentSelector(carrier, 1))] = BandPower(center + bandwidth, bandwidth);
            }
        }

        private static Spectrum<float> AcquireSpectrum(double centerFrequency, double span, double toneLevel, bool perHertz)
        {
            // A Gaussian resolution filter 3 dB wide at one hundredth of the span shapes the tone; the noise floor is
            // the noise density over that bandwidth.
            var resolutionBandwidth = span / ResolutionBandwidthsPerSpan;
            var tonePower = Math.Pow(10, toneLevel / 10);
            var noisePower = Math.Pow(10, NoiseDensity / 10) * resolutionBandwidth;
            var unitsOffset = perHertz ? 10 * Math.Log10(resolutionBandwidth) : 0;
            var spectrum = new Spectrum<float>(SpectrumPoints)
            {
                StartFrequency = centerFrequency - (span / 2),
                FrequencyIncrement = span / (SpectrumPoints - 1),
                UnitDescription = perHertz ? "dBm/Hz" : "dBm",
            };
            for (var index = 0; index < SpectrumPoints; index++)
            {
                var offset = (index - ((SpectrumPoints - 1) / 2)) * spectrum.FrequencyIncrement / resolutionBandwidth;
                var power = (tonePower * Math.Exp(-4 * Math.Log(2) * offset * offset)) + noisePower;
                spectrum.Samples[index] = (float)((10 * Math.Log10(power)) - unitsOffset);
            }

            return spectrum;
        }

        private static ComplexWaveform<ComplexSingle> AcquireIQ(double referenceLevel, double span)
        {
            // The tone sits at the centre frequency, so at baseband it is a constant whose power into the impedance is
            // the reference level.
            var amplitude = (float)Math.Sqrt(Math.Pow(10, (referenceLevel - 30) / 10) * Impedance);
            var waveform = ComplexWaveform<ComplexSingle>.FromArray1D(Enumerable.Repeat(new ComplexSingle(amplitude, 0), IQSamples).ToArray());
            waveform.PrecisionTiming = PrecisionWaveformTiming.CreateWithRegularInterval(
                new PrecisionTimeSpan(1 / (span * IQSampleRatePerSpan)),
                new PrecisionDateTime(DateTime.Now),
                new PrecisionTimeSpan(0));
            return waveform;
        }

        private object Read(string tag, string selector = null)
        {
            this.TryRead(tag, out var value, selector);
            return value;
        }

        private JObject CreateConfiguration()
        {
            var modes = new JObject();
            foreach (var mode in this._settings)
            {
                modes[mode.Key] = new JObject(mode.Value.Select(setting => new JProperty(setting.Key, setting.Value)));
            }

            return new JObject { ["ActiveMode"] = this.ActiveMode, ["Modes"] = modes };
        }
    }
}
