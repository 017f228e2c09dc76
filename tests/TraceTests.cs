/*
 * Builds traces with the plug-in's factories and checks what they read and what they hand to data
 * capture. The first test reads from a DriverOperations session; the others use attributes the
 * test holds itself. Those attributes implement ITestAttribute, so configuring and querying never
 * reach a session, and waveform attributes produce data from a delegate. CreateMarkers and
 * CreatePlotManager build repeated collections from such attributes. Further tests check the rules
 * for marker position, naming and default selection, and the conversion between percent and
 * decibels.
 */
using System.Globalization;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Traces the driver layer builds with the plug-in's factories, the data they take from the driver and hand to
    /// data capture, and the marker rules. The views and view models load WPF and are checked by the build.
    /// </summary>
    public class TraceTests
    {
        /// <summary>
        /// Tags by which the marker collection finds each marker's attributes. CreateMarkers both
        /// assigns them and passes them to the factory, so the two must match.
        /// </summary>
        private const string Type = "Marker.Type";
        private const string TraceOfMarker = "Marker.Trace";
        private const string XLocation = "Marker.X";
        private const string YLocation = "Marker.Y";
        private const string Reference = "Marker.Reference";
        /// <summary>
        /// Marker types are held as long values because the enum attributes here are keyed by long.
        /// </summary>
        private const long Off = (long)MarkerType.Off;
        private const long Normal = (long)MarkerType.Normal;
        private const long Delta = (long)MarkerType.Delta;

        public TraceTests()
        {
            // xUnit creates a new instance for each test, so every test runs with invariant
            // formatting; the marker table below expects text like "1005000000".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void SpectrumTraceBuiltByTheDriverHoldsTheSpectrumTheSessionComputed()
        {
            var modeAttributes = new Driver.ModeManager().CreateModeAttributes(SpecAn.ModeName, null).ToList();
            var markers = MarkerCollectionFactory.CreateDefaultMarkerCollection();
            // The spectrum measurement has exactly one trace, which shares the default marker
            // collection.
            var trace = (SpectrumTrace)new SpectrumMeasurement(modeAttributes, markers, null).Traces.Single();
            var session = new DriverOperations(new GrpcDeviceServerIdentifier("localhost"));
            session.InitializeSessionIfNecessaryForStandaloneMode(new GrpcDeviceServerIdentifier("localhost"), new[] { new INI.RF.Calibration.SourceIdentificationInformation("Analyzer1", SpecAn.DefaultPort) }, default, default);
            session.UpdateMode(SpecAn.ModeName);
            var centerFrequency = (DriverDoubleAttribute)modeAttributes.First(attribute => attribute.Tag == SpecAn.CenterFrequency);
            centerFrequency.CurrentValue = 2e9;
            // Configure writes the center frequency into the session before Initiate, so the
            // computed spectrum is centered on it.
            centerFrequency.Configure(session);
            session.Initiate();

            trace.UpdateResults(session, new RepeatedAttributeSourceManager());

            Assert.Equal(("Spectrum", true, markers), (trace.Label, trace.SupportsMarker, trace.MarkerCollection));
            // The start frequency is 5 MHz below the center, so 2e9 gives 1.995e9.
            Assert.Equal((2e9, 2e9 - 5e6, "dBm"), (trace.CenterFrequency, trace.Spectrum.StartFrequency, trace.PowerUnits));
            var item = (SpectrumWaveformDataItem<float>)((ITraceDataCapture)trace).CollectDataItems(null).TraceDataItems.Single();
            // Data capture hands on the trace's own spectrum object, not a copy.
            Assert.Same(trace.Spectrum, item.WaveformData.Single());
        }

        [Fact]
        public void EachPlainTraceFamilyUpdatesFromTheDriverAndReportsItsData()
        {
            var referenceLevel = new TestDouble(-10);
            var none = Array.Empty<IDriverAttribute>();
            // The selected value is 1, so the power units read as "dBm/Hz".
            var powerUnits = new TestEnum<long>(new Dictionary<long, string> { { 0, "dBm" }, { 1, "dBm/Hz" } }, 1);
            // Each query returns the two-sample ramp starting at the reference level, so the trace
            // holds -10 and -9.
            var power = (SpectrumPowerTrace)TraceFactory.CreateSpectrumPowerTrace(new TestWaveform(() => Ramp(referenceLevel.CurrentValue)), referenceLevel, none, powerUnits, false, MarkerCollectionFactory.CreateDefaultMarkerCollection(), 0, "Power", "Power");
            // One IQ waveform with samples 1+2i and 3+4i; data capture splits it into a real
            // waveform and an imaginary waveform.
            var iq = TraceFactory.CreateIQVsTimeTrace(new IDriverAttribute[] { new TestComplex(() => IQ(new ComplexSingle(1, 2), new ComplexSingle(3, 4))) }, none, "IQ", "IQ");
            // Two entries, where entry i acquires the single impedance 2 + i; in admittance mode
            // this gives 1/2 and 1/3.
            var smith = (SmithChartTrace)TraceFactory.CreateSmithChartTrace(none, "Smith", "Smith", new TestDouble(0), NationalInstruments.Controls.SmithDisplayModes.Admittance, CreatePlotManager(2, index => IQ(new ComplexSingle(2 + index, 0))));
            var manager = new RepeatedAttributeSourceManager();
            foreach (var trace in new ITrace[] { power, iq, smith })
            {
                // A null driver operations is accepted because every attribute here ignores it
                // when queried.
                trace.UpdateResults(null, manager);
                trace.CheckState(none, manager, null);
            }

            // The power graph's top is locked to the reference level the trace read.
            Assert.Equal((-10f, "dBm/Hz"), (power.AnalogWaveform.GetRawData()[0], power.PowerUnits));
            Assert.Equal(-10.0, power.GraphConfiguration.YAxisRange.Maximum);
            Assert.Same(power.AnalogWaveform, ((AnalogWaveformDataItem<float>)Items(power).Single()).WaveformData.Single());
            var iqWaveforms = ((AnalogWaveformDataItem<float>)Items(iq).Single()).WaveformData.ToList();
            // The real parts come first (1, 3), then the imaginary parts (2, 4).
            Assert.Equal(new[] { 1f, 3f, 2f, 4f }, iqWaveforms.SelectMany(waveform => waveform.GetRawData()));

            // One item for each entry of the Smith chart's collection, named in its header; admittance is 1 / Z.
            var smithItems = Items(smith).Cast<ComplexSingleArrayWithFrequencyListDataItem>().ToList();
            Assert.Equal(new[] { 0.5f, 1f / 3 }, smithItems.Select(item => item.WaveformData.Single().Samples[0].Real));
            // The second entry's header carries its index as text.
            Assert.Equal("1", smithItems[1].CustomHeaders.Single().RowValues.Single());
            // Passing 5 still gives a selector over the collection's two entries, set to index 0.
            var selector = smith.UpdateIndexAttributes(new[] { 5 }).Single();
            Assert.Equal((0, 2), (selector.CurrentValue, selector.SupportedEnumValueInformationPairs.Count));
        }

        [Fact]
        public void MarkerPositionsFollowTheirTypeAndReference()
        {
            // Normal at 1 GHz, a delta 5 MHz from it, an Off marker, and a delta that refers to itself.
            var markers = CreateMarkers((Normal, 0, 1e9, 0, 0), (Delta, 0, 5e6, 0, 0), (Off, 0, 7, 0, 0), (Delta, 0, 1, 0, 3));

            // A delta marker's absolute position is its reference's position plus its own offset:
            // 1e9 + 5e6 = 1.005e9.
            Assert.Equal(1.005e9, markers.GetAbsoluteXLocation(1));
            // Going the other way, a target of 1.01e9 is configured as the offset from the
            // reference: 1.01e9 − 1e9 = 1e7.
            Assert.Equal(1e7, markers.GetXLocationToConfigure(1, 1.01e9));
            // An Off marker has no position, and neither does a delta marker that refers to
            // itself.
            Assert.Equal(double.NaN, markers.GetAbsoluteXLocation(2));
            Assert.Equal(double.NaN, markers.GetAbsoluteXLocation(3));
            // A normal marker is named by its index; a delta marker's name joins its own index and
            // its reference's index around a separator character.
            Assert.Equal(("0", "1\u03940"), (markers.GetMarkerName(0), markers.GetMarkerName(1)));
        }

        [Fact]
        public void DefaultMarkerIsTheFirstOnThisTraceElseTheFirstOffElseTheFirst()
        {
            var markers = CreateMarkers((Normal, 1, 0, 0, 0), (Normal, 2, 0, 0, 0), (Off, 2, 0, 0, 0));
            // For trace 2, markers 1 and 2 are on that trace, so the answer is 1. For trace 3 no
            // marker is on it, so the first Off marker, 2, is chosen.
            Assert.Equal((1, 2), (markers.GetDefaultMarkerIndexForMarkerTrace(2), markers.GetDefaultMarkerIndexForMarkerTrace(3)));
            // With no marker on the trace and none off, the answer is index 0.
            Assert.Equal(0, CreateMarkers((Normal, 1, 0, 0, 0)).GetDefaultMarkerIndexForMarkerTrace(2));
        }

        [Fact]
        public void TraceWithMarkersStartsAtItsMarkerAndCapturesItsMarkerTable()
        {
            // Marker 0 is on another trace; marker 1 is a delta on this trace from it; marker 2 is off.
            var markers = CreateMarkers((Normal, 0, 1e9, -20, 0), (Delta, 1, 5e6, -3, 0), (Off, 1, 0, 0, 0));
            // Marker 2 is off and its x attribute is hidden, so only markers 0 and 1 count as
            // available.
            markers.GetXLocationAttributeForCurrentIndex(2).Viewable = false;
            // Markers are enabled on this trace, with marker 1 passed as the starting index.
            var trace = TraceFactory.CreateSpectrumPowerTrace(new TestWaveform(() => Ramp(0)), new TestDouble(0), Array.Empty<IDriverAttribute>(), new TestEnum<long>(new Dictionary<long, string> { { 0, "dBm" } }, 0), true, markers, 1, "Power", "Power");
            markers.QueryResults(null);

            Assert.Equal(1, trace.MarkerIndexAttribute.CurrentValue);
            Assert.Equal(new[] { true, true, false }, markers.MarkersAvailableAttribute.CurrentValue);
            var row = ((ITraceDataCapture)trace).CollectDataItems(null).MarkerResults.Single().TabularData.Single();
            // Only marker 1 is on this trace, so the table has a single row. Its x is 1e9 + 5e6,
            // and its y adds its −3 to the reference's −20.
            Assert.Equal(new[] { "1\u03940", "1005000000", "-23" }, row.RowValues.Prepend(row.RowHeader));
        }

        [Fact]
        public void PercentConvertsToDecibelsDownToTheAxisMinimumAndBack()
        {
            // 50% gives 20·log10(0.5) ≈ −6.0206, which must come out as exactly −6.02. Zero and
            // 0.0001% (−120 dB) both stop at the −100 axis minimum.
            Assert.Equal(new[] { -6.02, -100, -100 }, new[] { 50, 0, 0.0001 }.Select(percent => TraceViewModelExtensions.PercentToDB(null, percent, -100)));
            // The reverse conversion must return exactly 50; the exact equality here relies on
            // rounding inside the conversion.
            Assert.Equal(50, TraceViewModelExtensions.DBToPercent(null, -6.02));
        }

        private static IEnumerable<IDataItem> Items(ITrace trace) => ((ITraceDataCapture)trace).CollectDataItems(null).TraceDataItems;

        /// <summary>
        /// A two-sample float waveform, start and start + 1.
        /// </summary>
        private static AnalogWaveform<float> Ramp(double start) => AnalogWaveform<float>.FromArray1D(new[] { (float)start, (float)start + 1 });

        private static GenericWaveform<ComplexSingle>[] IQ(params ComplexSingle[] samples)
        {
            var waveform = new GenericWaveform<ComplexSingle>("IQ", samples);
            // The IQ data path reads timing from this extended property; here it is a regular 1 µs
            // interval.
            waveform.ExtendedProperties.Add("PrecisionWaveformTiming", PrecisionWaveformTiming.CreateWithRegularInterval(new PrecisionTimeSpan(1e-6), new PrecisionDateTime(DateTime.Now), new PrecisionTimeSpan(0)));
            return new[] { waveform };
        }

        /// <summary>
        /// A plot manager whose collection has <paramref name="count"/> entries, each a plot of one complex waveform.
        /// </summary>
        private static IPlotManager CreatePlotManager(int count, Func<int, GenericWaveform<ComplexSingle>[]> acquire)
        {
            // Entry i is labelled with i in invariant text, which becomes the header value checked
            // by the Smith chart test.
            var indices = Enumerable.Range(0, count).ToDictionary(index => (long)index, index => index.ToString(CultureInfo.InvariantCulture));
            return PlotManagerFactory.CreatePlotManager(RepeatedCollectionWithPlotSpecificationGroupsFactory.CreateFactory(
                new TestCount(count),
                new TestEnum<long>(indices, 0),
                (parent, index) => PlotSpecificationGroupFactory.CreatePlotSpecificationGroup(new[] { new TestComplex(() => acquire(index)) }, new List<IRepeatedAttributesCollection>(), null)));
        }

        /// <summary>
        /// A marker collection with one marker for each (type, trace, x, y, reference marker).
        /// </summary>
        private static IMarkerCollection CreateMarkers(params (long Type, long Trace, double X, double Y, long Reference)[] markers)
        {
            // The same index map serves as the enum values for the selector, for each marker's
            // trace and for each marker's reference.
            var indices = Enumerable.Range(0, markers.Length).ToDictionary(index => (long)index, index => index.ToString(CultureInfo.InvariantCulture));
            var types = new Dictionary<long, string> { { Off, "Off" }, { Normal, "Normal" }, { Delta, "Delta" } };
            return MarkerCollectionFactory.CreateMarkerCollection(
                new TestCount(markers.Length),
                new TestEnum<long>(indices, 0),
                (parent, index) => RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                    new List<IDriverAttribute>
                    {
                        new TestEnum<long>(types, markers[index].Type) { Tag = Type },
                        new TestEnum<long>(indices, markers[index].Trace) { Tag = TraceOfMarker },
                        new TestDouble(markers[index].X) { Tag = XLocation },
                        new TestDouble(markers[index].Y) { Tag = YLocation },
                        new TestEnum<long>(indices, markers[index].Reference) { Tag = Reference },
                    },
                    new List<IRepeatedAttributesCollection>()),
                "Marker.PeakSearch", Type, XLocation, YLocation, TraceOfMarker, Reference, "Marker.FixedReferenceDelta",
                new TestBoolean(), new TestDouble(0), new TestBoolean(), new TestDouble(0));
        }

        /// <summary>
        /// The driver's part of an attribute the test holds itself: nothing is written to a session, and reading it
        /// leaves the value as the test set it unless the attribute acquires one.
        /// </summary>
        internal interface ITestAttribute : IDriverAttribute
        {
            /// <summary>
            /// Default interface members give every test attribute a driver side that does nothing.
            /// Configure and Query ignore the session, so traces can be updated with a null driver
            /// operations.
            /// </summary>
            string INI.IDriverAttribute.Grouping => string.Empty;

            dynamic INI.IDriverAttribute.CurrentValue => null;

            bool IDriverAttribute.IsAuthored => false;

            void INI.IDriverAttribute.Configure(INI.IDriverOperations driverOperations)
            {
            }

            void INI.IDriverAttribute.Query(INI.IDriverOperations driverOperations)
            {
            }

            /// <summary>
            /// The selector overload forwards to the plain Query, so a class that supplies its own
            /// Query is used either way.
            /// </summary>
            void INI.IDriverAttribute.Query(INI.IDriverOperations driverOperations, string selector) => ((INI.IDriverAttribute)this).Query(driverOperations);

            void IDriverAttribute.QueryUnvalidated(INI.IDriverOperations driverOperations)
            {
            }

            void IDriverAttribute.QueryAuthorship(IDriverOperations driverOperations)
            {
            }

            /// <summary>
            /// No test attribute makes another change visibility.
            /// </summary>
            IEnumerable<IDriverAttribute> IDriverAttribute.GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes) => Enumerable.Empty<IDriverAttribute>();

            void IDriverAttribute.CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations)
            {
            }

            void IDriverAttribute.CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities)
            {
            }

            void IDriverAttribute.ResetAttribute()
            {
            }
        }

        /// <summary>
        /// Allows the full double range, so any value a test passes is kept as given.
        /// </summary>
        private sealed class TestDouble(double value) : DoubleAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, new HelpSource(), double.MinValue, double.MaxValue, value, 0, null), ITestAttribute;

        private sealed class TestBoolean() : BooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, new HelpSource(), false, "On", "Off"), ITestAttribute;

        /// <summary>
        /// The count may lie between 0 and 8, which bounds the collections built in these tests.
        /// </summary>
        private sealed class TestCount(long value) : IntegerCoercibleAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, new HelpSource(), 0, 8, value, 1, null), ITestAttribute;

        private sealed class TestEnum<T>(IDictionary<T, string> values, T value) : EnumAttribute<T>(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, new HelpSource(), values, value), ITestAttribute;

        /// <summary>
        /// A read-only waveform whose public Query takes precedence over ITestAttribute's empty
        /// one, so each query takes a fresh value from the delegate.
        /// </summary>
        private sealed class TestWaveform(Func<AnalogWaveform<float>> acquire) : FloatWaveformAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.Immediate, new HelpSource(), float.MinValue, float.MaxValue, UnitsFactory.CreateMetricUnits()), ITestAttribute
        {
            public void Query(INI.IDriverOperations driverOperations) => this.CurrentValue = acquire();
        }

        private sealed class TestComplex(Func<GenericWaveform<ComplexSingle>[]> acquire) : ComplexSingleEnumerableArrayAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.Immediate, new HelpSource(), new[] { "IQ" }), ITestAttribute
        {
            // Each query replaces the IQ waveforms with the delegate's result, which is how the
            // Smith chart and IQ traces get data without a session.
            public void Query(INI.IDriverOperations driverOperations) => this.CurrentValue = acquire();
        }
    }
}
