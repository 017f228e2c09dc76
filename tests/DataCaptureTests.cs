/*
 * Runs the instrument that TestInstrument creates through the host's data capture interface and
 * checks the files it writes. CaptureRun owns the instrument, a temporary folder and the current
 * culture for one test: Acquire runs one start, poll and stop, and Capture empties the folder,
 * sets the partition, captures and returns each file's lines by name. TestHost is the composition
 * host, activity manager and notification observer, and it keeps every notification that is added.
 * ReadTdms parses a written TDMS segment so its channel data and properties can be compared with
 * the fetched IQ record.
 */
using System.Globalization;
using System.Text;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.Tdms;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Data capture as the host asks for it (ICustomDataCapture on the instrument), of one acquisition of the driver
    /// stand-in.
    /// </summary>
    public class DataCaptureTests
    {
        /// <summary>
        /// Every expected file name starts with this; its first word is the capture name that
        /// Capture passes to the instrument.
        /// </summary>
        private const string Prefix = "Capture RF Signal Analyzer - ";

        /// <summary>
        /// The host's preferences have raw IQ capture allowed; the toggle is read once per process, so it is set before
        /// any test runs. Capture of raw IQ data still needs the mode's IQ-data attribute on.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void AllowCaptureRawIQData() => PreferencesHelper.SetPreference(null, IFRFSigAnFeatureToggles.AllowCaptureRawIQData, true);

        /// <summary>
        /// The centre frequency and reference level set here place a tone that AssertSpectrumRows
        /// expects as the row "1000000000,-20,". Each partition is checked in turn: one file
        /// holding both measurements, one file per measurement, and one file per trace named
        /// measurement_trace.
        /// </summary>
        [Fact]
        public void CaptureWritesTheAcquisitionInTheFilesOfEachPartition()
        {
            using var run = new CaptureRun();
            run.Instrument.Set(SpecAn.CenterFrequency, 1e9);
            run.Instrument.Set(SpecAn.ReferenceLevel, -20.0);
            run.Acquire();
            // The expected values are read after the acquisition and before any capture, so every
            // partition is compared with the same data.
            var spectrum = ((DriverSpectrumAttribute)run.Instrument.Find(SpecAn.SpectrumTrace)).CurrentValue;
            var average = ((DoubleAttribute)run.Instrument.Find(SpecAn.AveragePower)).CurrentValue;

            var oneFile = run.Capture(DataCapturePartition.OneFile, DataCaptureFormat.CSV);
            Assert.Equal(new[] { Prefix + "SpecAn.csv" }, oneFile.Keys);
            var lines = oneFile[Prefix + "SpecAn.csv"];
            Assert.Contains("Measurement,Spectrum", lines);
            Assert.Contains("Measurement,Power", lines);
            Assert.Contains(string.Format(CultureInfo.InvariantCulture, "Average Power (dBm),{0}", average), lines);
            AssertSpectrumRows(spectrum, lines);

            var perMeasurement = run.Capture(DataCapturePartition.OneFilePerMeasurement, DataCaptureFormat.CSV);
            // The keys are sorted because Directory.GetFiles gives no set order.
            Assert.Equal(new[] { Prefix + "Power.csv", Prefix + "Spectrum.csv" }, perMeasurement.Keys.Order());
            // The power file holds no trace section, so none of its lines starts with "Trace,".
            Assert.DoesNotContain(perMeasurement[Prefix + "Power.csv"], line => line.StartsWith("Trace,"));
            AssertSpectrumRows(spectrum, perMeasurement[Prefix + "Spectrum.csv"]);

            var perTrace = run.Capture(DataCapturePartition.OneFilePerTrace, DataCaptureFormat.CSV);
            Assert.Equal(new[] { Prefix + "Spectrum_Spectrum.csv" }, perTrace.Keys);
            AssertSpectrumRows(spectrum, perTrace[Prefix + "Spectrum_Spectrum.csv"]);
        }

        [Fact]
        public void RawIQCaptureWritesTheFetchedIQAsTdmsOrCsvAndWarnsWhenThereIsNone()
        {
            // Raw IQ capture needs the mode's IQ-data attribute on as well as the preference set
            // by the module initializer; the finally block turns it off again even when an
            // assertion fails.
            using var run = new CaptureRun();
            var iqDataManager = run.Memento.ActiveMode.IQDataManager;
            iqDataManager.IQDataEnabledAttribute.CurrentValue = true;
            try
            {
                // Before any acquisition there is no IQ record: the warning is raised and no IQ file is written.
                var empty = run.Capture(DataCapturePartition.OneFilePerMeasurement, DataCaptureFormat.Tdms);
                Assert.DoesNotContain(empty.Keys, name => name.Contains("Raw IQ data"));
                // Assert.Single returns the warning, which is kept so the test can later check
                // that it has left the instrument's collection.
                var warning = Assert.Single(run.Host.Notifications, notification => notification.Identifier == NotificationIdentifier.NoRawIQDataAvailable);

                run.Acquire();
                // The single synchronized attribute holds one IQ record after one acquisition.
                var iq = ((ComplexSingleEnumerableArrayAttribute)iqDataManager.CollectSynchronizedAttributes().Single()).CurrentValue.Single();
                var timing = iq.GetWaveformTiming();
                var dt = timing.SampleInterval.TotalSeconds;
                var t0 = timing.TimeOffset.TotalSeconds;

                var csv = run.Capture(DataCapturePartition.OneFilePerMeasurement, DataCaptureFormat.CSV)[Prefix + "Raw IQ data.csv"];
                Assert.False(run.Instrument.NotificationCollection.Contains(warning));
                // Each row is time, real and imaginary parts, then a trailing comma; the time of
                // sample i is t0 + dt·i, so with t0 = 0 and dt = 1e-6, sample 2 is at 2e-6.
                var rows = iq.Samples.Select((sample, i) => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},", t0 + (dt * i), sample.Real, sample.Imaginary));
                Assert.Contains(string.Format(CultureInfo.InvariantCulture, "Sample count,{0}", iq.SampleCount), csv);
                // The sample rows start on the line after the channel header and number exactly
                // SampleCount.
                Assert.Equal(rows, csv.SkipWhile(line => line != "Channel name,Real,Imaginary").Skip(1).Take(iq.SampleCount));

                run.Capture(DataCapturePartition.OneFilePerMeasurement, DataCaptureFormat.Tdms);
                var tdms = ReadTdms(Path.Combine(run.Folder, Prefix + "Raw IQ data.tdms"));
                // Objects come in the order root, group, channel.
                Assert.Equal(new[] { "/", "/'waveforms'", "/'waveforms'/'Channel 0'" }, tdms.Keys);
                var (properties, data) = tdms["/'waveforms'/'Channel 0'"];
                Assert.Equal(iq.Samples.SelectMany(sample => new[] { sample.Real, sample.Imaginary }), data);
                Assert.Equal(dt, properties["dt"]);
                Assert.Equal(t0, properties["t0"]);
                Assert.Equal("InterleavedIQCluster", properties["NI_RF_WaveformType"]);
                // The IQ rate is the inverse of the sample interval; a dt of 1e-6 gives 1e6.
                Assert.Equal(1 / dt, properties["NI_RF_IQRate"]);
            }
            finally
            {
                iqDataManager.IQDataEnabledAttribute.CurrentValue = false;
            }
        }

        [Fact]
        public void AnalysisFromTheCapturedRawIQFileGivesThePowerInTheFile()
        {
            // The file is captured at -10 dB reference level, and the live acquisition at -30
            // shows the reference level sets the measured power. Switching the data source to that
            // file must bring the result back to -10.
            using var run = new CaptureRun();
            var memento = run.Memento;
            var iqDataManager = memento.ActiveMode.IQDataManager;
            iqDataManager.IQDataEnabledAttribute.CurrentValue = true;
            try
            {
                run.Instrument.Set(SpecAn.ReferenceLevel, -10.0);
                run.Acquire();
                run.Capture(DataCapturePartition.OneFilePerMeasurement, DataCaptureFormat.Tdms);

                // With the data source set to the file, the acquisition analyses the file's record, not a new one at the
                // reference level now set.
                run.Instrument.Set(SpecAn.ReferenceLevel, -30.0);
                run.Acquire();
                // The third argument compares to three decimal places.
                Assert.Equal(-30, ((DoubleAttribute)run.Instrument.Find(SpecAn.AveragePower)).CurrentValue, 3);
                run.Instrument.UpdateHardwareWithAction(memento.DataSourceAttribute.CreateUpdateAction(DataSource.File, null));
                // The path is the TDMS file written by the capture above in the same folder.
                run.Instrument.UpdateHardwareWithAction(memento.DataSourceFilePath.CreateUpdateAction(Path.Combine(run.Folder, Prefix + "Raw IQ data.tdms"), null));
                run.Acquire();
                Assert.Equal(-10, ((DoubleAttribute)run.Instrument.Find(SpecAn.AveragePower)).CurrentValue, 3);
                Assert.Equal(-10, ((DoubleAttribute)run.Instrument.Find(SpecAn.PeakPower)).CurrentValue, 3);
                Assert.True(memento.DataSourceFilePath.IsContentValid);

                // A file that cannot be analysed leaves no acquisition in progress, so a single acquisition, as the Single
                // button asks for it, stops after its poll.
                run.Instrument.UpdateHardwareWithAction(memento.DataSourceFilePath.CreateUpdateAction(Path.Combine(run.Folder, "Missing.tdms"), null));
                // A waiting-on-single run mode applied with resume makes the next poll attempt one
                // acquisition from the missing file.
                run.Instrument.UpdateHardwareWithAction(new UpdateAction(() => memento.RunMode.CurrentValue = RunMode.WaitingOnSingle, UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume));
                run.Instrument.Poll();
                Assert.True(run.Instrument.IsStopped);
                // A file that cannot be read marks the path's content invalid, while the earlier
                // readable file left it valid.
                Assert.False(memento.DataSourceFilePath.IsContentValid);
            }
            finally
            {
                iqDataManager.IQDataEnabledAttribute.CurrentValue = false;
            }
        }

        [Fact]
        public void TraceCaptureHoldsTheRowsOfTheMarkersOnTheTrace()
        {
            using var run = new CaptureRun();
            var markers = run.Memento.ActiveMode.MarkerCollection;
            // Marker 1's type is set to Normal through an update action on the instrument, before
            // the acquisition whose trace the capture writes.
            run.Instrument.UpdateHardwareWithAction(markers.GetTypeAttributeForCurrentIndex(1).CreateUpdateAction((long)MarkerType.Normal, null));
            run.Acquire();

            var lines = run.Capture(DataCapturePartition.OneFilePerTrace, DataCaptureFormat.CSV)[Prefix + "Spectrum_Spectrum.csv"];
            // Marker 1 is on at its default place, the tone at 1 GHz.
            var header = Array.IndexOf(lines, "Marker,X,Y");
            Assert.True(header >= 0);
            // A marker row holds the marker number, then X in hertz, then Y.
            Assert.StartsWith("1,1000000000,", lines[header + 1]);
        }

        [Fact]
        public void NotificationMessageNamesTheInstrumentOnlyForCsv()
        {
            using var run = new CaptureRun();
            var dataCapture = (ICustomDataCapture)run.Instrument;
            Assert.Equal("Data from RF Signal Analyzer is captured as CSV.", dataCapture.GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat.CSV));
            // Only CSV gets a message; TDMS and None get an empty string.
            Assert.Equal(string.Empty, dataCapture.GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat.Tdms));
            Assert.Equal(string.Empty, dataCapture.GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat.None));
        }

        /// <summary>
        /// The spectrum section: its header, then one row per point of frequency and value, then a blank line.
        /// </summary>
        private static void AssertSpectrumRows(Spectrum<float> spectrum, string[] lines)
        {
            // Offsets from the header line: start frequency at +1, sample count at +4, rows from
            // +5. With 3 samples the rows fill +5 to +7 and the blank line is at +8.
            var start = Array.IndexOf(lines, "Trace,Spectrum");
            Assert.True(start >= 0);
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "Start Frequency (Hz),{0}", spectrum.StartFrequency), lines[start + 1]);
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "Sample Count,{0}", spectrum.SampleCount), lines[start + 4]);
            // The frequency of point i is StartFrequency + FrequencyIncrement·i, followed by the
            // value and a trailing comma.
            var rows = spectrum.Samples.Select((sample, i) => string.Format(CultureInfo.InvariantCulture, "{0},{1},", spectrum.StartFrequency + (spectrum.FrequencyIncrement * i), sample));
            Assert.Equal(rows, lines.Skip(start + 5).Take(spectrum.SampleCount));
            Assert.Equal(string.Empty, lines[start + 5 + spectrum.SampleCount]);
            // The tone at the centre frequency configured has the reference level's power.
            Assert.Contains("1000000000,-20,", lines);
        }

        /// <summary>
        /// Reads a TDMS segment: each object's path with its properties and single-precision raw data.
        /// </summary>
        private static Dictionary<string, (Dictionary<string, object> Properties, float[] Data)> ReadTdms(string path)
        {
            // The lead-in is 28 bytes: the tag, then table of contents and version, then the
            // next-segment offset and the raw-data offset.
            using var reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8);
            Assert.Equal("TDSm", Encoding.ASCII.GetString(reader.ReadBytes(4)));
            // Table of contents and version, four bytes each.
            reader.ReadBytes(8);
            // The next-segment offset counts from the end of the 28-byte lead-in, so adding 28
            // gives the file position where the raw data ends.
            var rawDataEnd = 28 + (long)reader.ReadUInt64();
            // The raw-data offset is not needed, because the raw data directly follows the
            // metadata read below.
            reader.ReadUInt64();
            string ReadString() => Encoding.UTF8.GetString(reader.ReadBytes((int)reader.ReadUInt32()));
            var objects = new List<(string Path, Dictionary<string, object> Properties, ulong Count)>();
            for (var count = reader.ReadUInt32(); count > 0; count--)
            {
                var objectPath = ReadString();
                ulong valueCount = 0;
                // This value in place of the raw data index means the object has no raw data, so
                // its count stays 0.
                if (reader.ReadUInt32() != 0xFFFFFFFF)
                {
                    // Raw data index: data type and dimension, then the value count.
                    reader.ReadBytes(8);
                    valueCount = reader.ReadUInt64();
                }

                var properties = new Dictionary<string, object>();
                for (var propertyCount = reader.ReadUInt32(); propertyCount > 0; propertyCount--)
                {
                    var name = ReadString();
                    // A string property is read as length and bytes; any other type code is read
                    // as an eight-byte double.
                    properties[name] = reader.ReadUInt32() == (uint)TdmsPropertyDataType.String ? ReadString() : reader.ReadDouble();
                }

                objects.Add((objectPath, properties, valueCount));
            }

            // Raw data is laid out per object in the order of the objects, so reading each
            // object's count of floats in turn splits it; objects without raw data get empty
            // arrays, and a repeated path would make ToDictionary throw.
            var result = objects.ToDictionary(o => o.Path, o => (o.Properties, Enumerable.Range(0, (int)o.Count).Select(_ => reader.ReadSingle()).ToArray()));
            // Reaching exactly the computed end shows the counts account for all the raw data.
            Assert.Equal(rawDataEnd, reader.BaseStream.Position);
            return result;
        }

        /// <summary>
        /// The instrument as the host creates it, with the driver stand-in, and a folder for its captures.
        /// </summary>
        private sealed class CaptureRun : IDisposable
        {
            /// <summary>
            /// The culture in place before the run; Dispose restores it.
            /// </summary>
            private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

            public CaptureRun()
            {
                // The capture writes numbers in the current culture, and the tests format expected
                // values invariantly, so both must agree.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                // A fresh uniquely named folder keeps the tests' files apart.
                this.Folder = Directory.CreateTempSubdirectory("rfsigan-capture-").FullName;
                this.Instrument = TestInstrument.Create();
                // Observing the notification collection is what fills Host.Notifications.
                this.Instrument.NotificationCollection.AddObserver(this.Host);
            }

            public TestHost Host { get; } = new TestHost();

            public Instrument Instrument { get; }

            public string Folder { get; }

            public InstrumentMemento Memento => this.Instrument.Memento;

            /// <summary>
            /// One poll between start and stop gives exactly one acquisition.
            /// </summary>
            public void Acquire()
            {
                this.Instrument.StartInstrument();
                this.Instrument.Poll();
                this.Instrument.StopInstrument();
            }

            /// <summary>
            /// Captures into an emptied folder in the partition and format given, and returns the lines of each file
            /// written by name.
            /// </summary>
            public Dictionary<string, string[]> Capture(DataCapturePartition partition, DataCaptureFormat format)
            {
                // The folder is emptied first so the result holds only this capture's files.
                foreach (var file in Directory.GetFiles(this.Folder))
                {
                    File.Delete(file);
                }

                this.Memento.DataCapturePartitionAttribute.CurrentValue = partition;
                ((ICustomDataCapture)this.Instrument).PerformCustomDataCaptureAsync(this.Host, this.Folder, "Capture", format).GetAwaiter().GetResult();
                return Directory.GetFiles(this.Folder).ToDictionary(Path.GetFileName, File.ReadAllLines);
            }

            public void Dispose()
            {
                // The instrument is shut down before its capture folder is deleted, and the
                // culture is restored last.
                this.Instrument.Shutdown();
                Directory.Delete(this.Folder, true);
                CultureInfo.CurrentCulture = this._culture;
            }
        }

        /// <summary>
        /// The host's services: background activities on the thread pool; notifications are kept (errors are thrown by
        /// the observer of <see cref="TestInstrument"/>).
        /// </summary>
        private sealed class TestHost : ICompositionHost, IScheduledActivityManager, IInstrumentNotificationCollectionObserver
        {
            public List<INotification> Notifications { get; } = new List<INotification>();

            /// <summary>
            /// Any service the host is asked for resolves to itself when it implements that type,
            /// and to default otherwise.
            /// </summary>
            public T GetSharedExportedValue<T>() => this is T service ? service : default;

            /// <summary>
            /// The activity's name is ignored; it simply runs on the thread pool.
            /// </summary>
            public Task RunBackgroundActivityAsync(string name, Action activity) => Task.Run(activity);

            public void OnError(IInstrumentNotificationCollection collection, Exception exception, string message)
            {
            }

            public void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications)
            {
            }

            /// <summary>
            /// Only added notifications are kept; updates, errors and messages are dropped.
            /// </summary>
            public void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications) => this.Notifications.Add(notification);

            public void OnShowMessage(string title, string message)
            {
            }
        }
    }
}
