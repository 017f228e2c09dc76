/*
 * Tests how the active mode fills its 3×3 grid of result containers and how its results tables are
 * built. The layout tests work in two ways: some drive a real instrument and read each cell's
 * result identifier through Grid; others feed fake measurements to a layout strategy and read its
 * returned grid through Names. Other tests cover the result cache pool, the split of results into
 * scalar and array tables with the filter tree, and the table data source, including the marker
 * table's rows. Fake implements any interface through DispatchProxy: members named in its values
 * return those values, and the rest return defaults.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Results, layout and tables: the 3×3 grid of the mode, what each cell shows, the results tables and their filter,
    /// and the table rows of the marker table, on the instrument made with the driver stand-in.
    /// </summary>
    public class ResultsLayoutTests
    {
        [Fact]
        public void TheModeLaysItsResultsOutWhenItStartsAndWhenAMeasurementGoes()
        {
            var instrument = TestInstrument.Create();
            var layout = instrument.Memento.ActiveMode.LayoutManager;
            // Each string is one grid row: its three cells' result identifiers joined by commas,
            // so ",," is a row of three empty cells.
            var started = new[] { "Spectrum,PowerResults,", "SpectrumResults,,", ",," };
            Assert.Equal(started, Grid(layout));
            // Only the cell that shows PowerResults has a selection, index 0; every other cell has
            // an empty selection array.
            Assert.All(layout.ResultContainers.SelectMany(row => row), container => Assert.Equal(container.ResultIdentifier.CurrentValue == "PowerResults" ? new[] { 0 } : Array.Empty<int>(), container.SelectedIndicesArrayAttribute.CurrentValue));

            // Under auto layout, disabling power empties its cell, and enabling power again
            // restores exactly the starting grid.
            instrument.Set(SpecAn.PowerEnabled, false);
            Assert.Equal(new[] { "Spectrum,,", "SpectrumResults,,", ",," }, Grid(layout));
            instrument.Set(SpecAn.PowerEnabled, true);
            Assert.Equal(started, Grid(layout));
        }

        [Fact]
        public void ManualLayoutKeepsTheGridAndPresetPlacesTracesThenTablesRowByRow()
        {
            var instrument = TestInstrument.Create();
            var layout = instrument.Memento.ActiveMode.LayoutManager;
            // With auto layout off, the disabled power measurement keeps its cell, as the next
            // assertion shows.
            new LayoutSettingsViewModel(layout.LayoutSettings, ViewModelOf(instrument)).AutoLayoutEnabled = false;
            instrument.Set(SpecAn.PowerEnabled, false);
            Assert.Equal(new[] { "Spectrum,PowerResults,", "SpectrumResults,,", ",," }, Grid(layout));

            instrument.Set(SpecAn.PowerEnabled, true);
            // PresetLayout lays traces first and then tables, row by row, so SpectrumResults moves
            // up beside the trace and PowerResults drops to the second row.
            layout.PresetLayout();
            Assert.Equal(new[] { "Spectrum,SpectrumResults,", "PowerResults,,", ",," }, Grid(layout));
        }

        [Fact]
        public void PresetLeavesRoomForTwoTablesBesideFewTracesAndOneBesideMany()
        {
            // Nine available traces, T1 to T9, so the second case can fill the whole grid.
            var traces = Enumerable.Range(1, 9).Select(i => Trace("T" + i, true)).ToArray();
            var tables = new[] { Table("Tab1"), Table("Tab2") };
            // Three traces take two columns, and Tab1 takes the next free cell; Tab2 is not
            // placed.
            var few = new PresetLayoutStrategy(new[] { Measurement(traces.Take(3), tables) }).GetLayoutResults(Empty());
            Assert.Equal(new[] { "T1,T2,", "T3,Tab1,", ",," }, Names(few));
            // Nine traces fill eight cells and Tab1 takes the last one, so T9 is not placed.
            var many = new PresetLayoutStrategy(new[] { Measurement(traces, tables) }).GetLayoutResults(Empty());
            Assert.Equal(new[] { "T1,T2,T3", "T4,T5,T6", "T7,T8,Tab1" }, Names(many));
        }

        [Fact]
        public void WhenTheLastTraceGoesAutoLayoutBringsBackAnotherAndTheDefaultStrategyLeavesTheCellEmpty()
        {
            // T1 reports itself unavailable, and the change list records that, so both strategies
            // must react to its removal from cell [0][0].
            var gone = Trace("T1", false);
            var table = Table("Tab1");
            var measurements = new[] { Measurement(new[] { gone, Trace("T2", true) }, new[] { table }) };
            var grid = Empty();
            grid[0][0] = gone;
            grid[0][1] = table;
            // Each change pairs a result with its new availability.
            var changes = new List<(IResult, bool)> { (gone, false) };

            // Auto layout reflows the grid: Tab1 moves to the first cell, and T2, the
            // measurement's other trace, is placed on the next row.
            Assert.Equal(new[] { "Tab1,,", "T2,,", ",," }, Names(new AutoLayoutStrategy(changes, measurements).GetLayoutResults(grid)));
            // The default strategy only clears the gone trace's cell and leaves Tab1 in place.
            Assert.Equal(new[] { ",Tab1,", ",,", ",," }, Names(new DefaultLayoutStrategy(changes, measurements).GetLayoutResults(grid)));
            // The input grid still holds T1, so neither strategy wrote into the grid it was given.
            Assert.Same(gone, grid[0][0]);
        }

        [Fact]
        public void PickingAMeasurementShowsOneOfItsResultsOfTheSameKindInTheCell()
        {
            var instrument = TestInstrument.Create();
            var mode = instrument.Memento.ActiveMode;
            var cell = mode.LayoutManager.ResultContainers[0][0];
            // The header is given no extra results, and its selected result starts as the cell's
            // Spectrum trace.
            var header = new ResultsContainerHeaderViewModel(ViewModelOf(instrument), mode.Measurements, () => Enumerable.Empty<IResult>(), cell);
            Assert.Equal("Spectrum", header.SelectedResult.Identifier);

            // Selecting the power measurement puts PowerResults in the cell; selecting spectrum
            // again gives SpectrumResults, not the Spectrum trace the cell started with.
            header.SelectedMeasurement = mode.Measurements.Single(measurement => measurement.Name == SpecAn.Power);
            Assert.Equal("PowerResults", cell.ResultIdentifier.CurrentValue);
            header.SelectedMeasurement = mode.Measurements.Single(measurement => measurement.Name == SpecAn.Spectrum);
            Assert.Equal("SpectrumResults", cell.ResultIdentifier.CurrentValue);
            // The cell's result is the very grouping object of the spectrum measurement, not a
            // copy.
            Assert.Same(mode.Measurements.First().ResultsTablesGroupings.Single(), cell.GetResult());

            // The instrument side shows another measurement's trace in the cell: the header follows it, and does not
            // put a table of that measurement in its place.
            header.SelectedMeasurement = mode.Measurements.Single(measurement => measurement.Name == SpecAn.Power);
            // The identifier is changed on the instrument directly, and the header is then told
            // that this attribute changed.
            instrument.UpdateHardwareWithAction(cell.ResultIdentifier.CreateUpdateAction("Spectrum", null));
            header.OnChangeAttributes(instrument, new[] { cell.ResultIdentifier });
            // The header follows the cell to the Spectrum trace, and the cell keeps Spectrum
            // instead of being switched to a table.
            Assert.Equal(("Spectrum", "Spectrum"), (header.SelectedResult.Identifier, cell.ResultIdentifier.CurrentValue));
        }

        [Fact]
        public void ThePoolNeverHandsOutACacheInUseAndTakesBackAFreedOne()
        {
            var cell = TestInstrument.Create().Memento.ActiveMode.LayoutManager.ResultContainers[0][0];
            var pool = new ResultCachePoolManager();
            var made = 0;
            // Make counts its calls and returns a ResultCache whose constructor is skipped, so its
            // fields stay at their defaults.
            ResultCache Make()
            {
                made++;
                return (ResultCache)RuntimeHelpers.GetUninitializedObject(typeof(ResultCache));
            }

            var first = pool.GetFromPool(cell, Make);
            // A cache still in use is not handed out again, so the second request makes a new one
            // and made reaches 2.
            Assert.NotSame(first, pool.GetFromPool(cell, Make));
            Assert.Equal(2, made);

            // A freed cache is handed out again after its views are pointed at the cell; those views need WPF, and a
            // cache made here has none, so re-pointing them fails there instead of a third cache being made.
            pool.MarkUnused(first);
            // TargetSite naming InitializeView shows the exception came from re-pointing the
            // pooled cache, not from Make.
            var reused = Assert.Throws<NullReferenceException>(() => pool.GetFromPool(cell, Make));
            Assert.Equal(nameof(ResultCache.InitializeView), reused.TargetSite.Name);
            Assert.Equal(2, made);
        }

        [Fact]
        public void AMeasurementsResultsTableHoldsItsScalarResultsByGroupAndTheFilterHidesThem()
        {
            var instrument = TestInstrument.Create();
            // The first measurement, spectrum, has one results table grouping, and it holds scalar
            // results only.
            var grouping = instrument.Memento.ActiveMode.Measurements.First().ResultsTablesGroupings.Single();
            Assert.Empty(grouping.CreateArrayResultsViewModelAttributes(instrument));
            var scalar = grouping.CreateScalarResultsViewModelAttributes(instrument);
            // Scalar results are keyed by measurement name; the Spectrum key holds one group whose
            // children are the two peak results.
            Assert.Equal(new[] { "Peak Frequency", "Peak Power" }, scalar[SpecAn.Spectrum].Single().Children.Select(child => child.Name));

            // The filter tree gets one group item per results group and one child item per result;
            // clearing an item hides that result from tables built afterwards.
            var filter = new ResultOptionItemViewModel();
            ResultOptionItemViewModelHelper.AddChildren(scalar[SpecAn.Spectrum], filter, SpecAn.Spectrum);
            var group = filter.Children.Single();
            group.Children.Single(item => item.Name == "Peak Power").IsSelected = false;
            Assert.Equal(new[] { "Peak Frequency" }, grouping.CreateScalarResultsViewModelAttributes(instrument)[SpecAn.Spectrum].Single().Children.Select(child => child.Name));
            // The root stays selected while any child is selected; once the last child is cleared,
            // the scalar dictionary is empty rather than holding an empty group.
            Assert.True(filter.IsSelected);
            group.Children.Single(item => item.Name == "Peak Frequency").IsSelected = false;
            Assert.False(filter.IsSelected);
            Assert.Empty(grouping.CreateScalarResultsViewModelAttributes(instrument));
        }

        [Fact]
        public void ResultsAreSplitIntoScalarAndArrayTablesByGrouping()
        {
            // A scalar driver attribute tagged A and an array result tagged B; only their Tag
            // getters answer.
            var scalar = Fake.Of<IDriverAttribute>(("get_Tag", "A"));
            var array = Fake.Of<IDoubleArrayResult>(("get_Tag", "B"));
            var results = new IDriverAttribute[] { scalar, array };
            IMeasurementResultsFormatter Grouping(params string[] tags) =>
                Fake.Of<IMeasurementResultsFormatter>(("GetResultGroupings", new Dictionary<string, IEnumerable<string>> { { "G", tags } }));

            // With no formatter, nothing is split: all results go under the empty-string key in
            // both dictionaries.
            var ungrouped = new MeasurementResults(results, Enumerable.Empty<IRepeatedAttributesCollection>(), null);
            Assert.Equal(results, ungrouped.ScalarResults[string.Empty]);
            Assert.Equal(results, ungrouped.ArrayResults[string.Empty]);
            // Group G lists only tag A, so A lands in scalar group G, and B, which no group lists,
            // leaves no array table at all.
            var grouped = new MeasurementResults(results, Enumerable.Empty<IRepeatedAttributesCollection>(), Grouping("A"));
            Assert.Equal(new[] { scalar }, grouped.ScalarResults["G"]);
            Assert.Empty(grouped.ArrayResults);
            // A grouping that names a tag no result has makes the constructor throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new MeasurementResults(results, Enumerable.Empty<IRepeatedAttributesCollection>(), Grouping("X")));
        }

        [Fact]
        public void TheTableDataSourceMakesARowPerRowViewModelAndAColumnPerAttributeName()
        {
            var instrument = TestInstrument.Create();
            // Each cell is the view model attribute of a real instrument setting, found by its
            // tag.
            IViewModelAttribute Cell(string tag) => instrument.Find(tag).CreateViewModelAttribute(instrument);
            var first = new TableRowViewModel(new[] { Cell(SpecAn.CenterFrequency), Cell(SpecAn.Span) });
            var second = new TableRowViewModel(new[] { Cell(SpecAn.CenterFrequency), Cell(SpecAn.Span) });
            var table = new TableDataSource();
            var row = table.AddRow(first);
            table.AddRow(second);
            // Columns come from the rows' attribute names, one column per name, so two rows with
            // the same two attributes give two columns.
            Assert.Equal(new[] { "Center Frequency", "Span" }, table.ColumnManager.ColumnsToDisplay.Select(column => ((TableDataColumn)column.Column).LocalizedName));
            Assert.Equal(2, table.ActiveRows.Count);

            var centerFrequency = table.ColumnManager.ColumnsToDisplay.First().Column;
            // Writing text through a row's column sets the instrument attribute: "1500000000"
            // becomes 1.5e9, and SetValue reports success.
            Assert.True(row.SetValue(centerFrequency, "1500000000"));
            Assert.Equal(1.5e9, ((DoubleAttribute)instrument.Find(SpecAn.CenterFrequency)).CurrentValue);
            // A row is removed by its row view model, which drops it from ActiveRows.
            table.RemoveRow(first);
            Assert.Equal(1, table.ActiveRows.Count);
        }

        [Fact]
        public void TheMarkerTableHasARowForEachMarkerThatIsOnWithItsPlaceOnTheAcquiredSpectrum()
        {
            var instrument = TestInstrument.Create();
            var markers = instrument.Memento.ActiveMode.MarkerCollection;
            // Set applies a value through an update action, the same path a UI edit takes.
            void Set(IAttribute attribute, object value) => instrument.UpdateHardwareWithAction(attribute.CreateUpdateAction(value, null));

            // Marker 1 sits 100 kHz (one resolution bandwidth) above the 0 dBm tone at 1 GHz; marker 3 searches the peak.
            Set(markers.GetTypeAttributeForCurrentIndex(1), (long)MarkerType.Normal);
            Set(markers.GetXLocationAttributeForCurrentIndex(1), 1.0001e9);
            Set(markers.GetTypeAttributeForCurrentIndex(3), (long)MarkerType.Normal);
            Set(markers.GetXLocationAttributeForCurrentIndex(3), 0.999e9);
            // One start, poll and stop cycle acquires a spectrum, so the markers' Y values and the
            // peak search have data to work on.
            instrument.StartInstrument();
            instrument.Poll();
            instrument.StopInstrument();
            // The peak search moves marker 3 from 0.999 GHz onto the tone at 1 GHz.
            Set(markers.GetPeakSearchAttributeForCurrentIndex(3), MarkerPeakSearch.HighestPeak);

            // The rows the marker table's container hands its data source, as its Init adds them.
            var table = new TableDataSource();
            var rows = markers.CreateMarkerTableRowViewModels(instrument).Select(table.AddRow).ToList();
            var columns = table.ColumnManager.ColumnsToDisplay.Select(column => column.Column).ToList();
            Assert.Equal(new[] { "Trace", "Marker", "Type", "X", "Y" }, columns.Select(column => ((TableDataColumn)column).LocalizedName));
            var cells = rows.Select(row => columns.Select(row.GetValue).ToArray()).ToList();
            // Only markers 1 and 3 are on, so there are two rows, in marker index order.
            Assert.Equal(2, cells.Count);
            Assert.Equal(new object[] { "Spectrum", "1", "Normal", 1.0001e9 }, cells[0].Take(4));
            // Marker 1 sits off the tone and reads -12.04 dBm, checked to two decimals.
            Assert.Equal(-12.04, (double)cells[0][4], 2);
            Assert.Equal(new object[] { "Spectrum", "3", "Normal", 1e9 }, cells[1].Take(4));
            // Marker 3 sits on the peak and reads the tone's 0 dBm, checked to six decimals.
            Assert.Equal(0, (double)cells[1][4], 6);
        }

        private static IInstrumentViewModel ViewModelOf(Instrument instrument) => Fake.Of<IInstrumentViewModel>(("get_Instrument", instrument));

        /// <summary>
        /// One string per row, made of each container's current result identifier joined by commas.
        /// </summary>
        private static string[] Grid(ILayoutManager layout) =>
            layout.ResultContainers.Select(row => string.Join(",", row.Select(container => container.ResultIdentifier.CurrentValue))).ToArray();

        /// <summary>
        /// The same shape for a strategy's result grid; a null cell gives an empty field.
        /// </summary>
        private static string[] Names(IResult[][] grid) => grid.Select(row => string.Join(",", row.Select(result => result?.Identifier))).ToArray();

        /// <summary>
        /// Three rows of MaxGridSize null cells each, used as a strategy's starting grid.
        /// </summary>
        private static IResult[][] Empty() => new[] { new IResult[LayoutManager.MaxGridSize], new IResult[LayoutManager.MaxGridSize], new IResult[LayoutManager.MaxGridSize] };

        private static ITrace Trace(string name, bool available) => Fake.Of<ITrace>(("get_Identifier", name), ("get_Available", available));

        private static IResultsTablesGrouping Table(string name) => Fake.Of<IResultsTablesGrouping>(("get_Identifier", name), ("get_Available", true));

        /// <summary>
        /// Each fake measurement is enabled and shows all of the given traces by default.
        /// </summary>
        private static IMeasurement Measurement(IEnumerable<ITrace> traces, IEnumerable<IResultsTablesGrouping> tables) =>
            Fake.Of<IMeasurement>(("get_Enabled", true), ("get_DefaultVisibleTraces", traces.ToArray()), ("get_ResultsTablesGroupings", tables.ToArray()));

        /// <summary>
        /// An array result of the driver layer, as the results tables see it.
        /// </summary>
        public interface IDoubleArrayResult : IDriverAttribute, IArrayAttribute<double>
        {
        }

        /// <summary>
        /// An object of an interface that answers each member named in its values with that value, and any other with
        /// the default of the member's type.
        /// </summary>
        public class Fake : DispatchProxy
        {
            /// <summary>
            /// Return values keyed by method name; property getters appear under their get_ names,
            /// and overloads that share a name share a value.
            /// </summary>
            private Dictionary<string, object> _values;

            /// <summary>
            /// Naming the same member twice makes ToDictionary throw; the cast back to Fake works
            /// because the proxy class DispatchProxy generates derives from Fake.
            /// </summary>
            public static T Of<T>(params (string Member, object Value)[] values)
            {
                var fake = Create<T, Fake>();
                ((Fake)(object)fake)._values = values.ToDictionary(value => value.Member, value => value.Value);
                return fake;
            }

            /// <summary>
            /// A listed member returns its value; an unlisted one returns a default instance for a
            /// value type (0 or false), and null for a reference type or void.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                _values.TryGetValue(targetMethod.Name, out var value) ? value
                : targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
