using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for array of Points.
    /// </summary>
    /// <remarks>The column header has the waveform type, followed by names of properties.
    /// Each waveform details is saved into one row, and the following rows are the values of those properties.</remarks>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal class PointsArrayDataItem : BaseDataItem, ITraceDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointsArrayDataItem" /> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="pointsData">The points data.</param>
        /// <param name="parent">The parent.</param>
        public PointsArrayDataItem(string source, IEnumerable<PointWaveform> pointsData, IDataItem parent)
            : base(source, parent)
        {
            // PointsData is stored as given, and the LINQ calls below and in
            // CollectWaveformHeaders enumerate it again each time.
            PointsData = pointsData;
            CustomHeaders = new List<TabularDataItemRow>();
            
            // Each waveform takes two columns, X then Y; for example, 3 waveforms give 6 entries.
            // Every other header row must keep this same two-per-waveform width.
            TypeHeader = new TabularDataItemRow(
                            "Type",
                            PointsData
                            .SelectMany(_ => new[] { "X", "Y" }).ToArray()); ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointsArrayDataItem"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="pointsData">The point data.</param>
        /// <param name="typeHeader">The type header</param>
        /// <param name="parent">The parent.</param>
        public PointsArrayDataItem(string source, IEnumerable<PointWaveform> pointsData, TabularDataItemRow typeHeader, IDataItem parent)
            : this(source, pointsData, parent)
        {
            // This runs after the chained constructor, so it replaces the default X/Y header;
            // passing null drops the type row from CollectWaveformHeaders.
            TypeHeader = typeHeader;
        }

        /// <summary>
        /// Gets the header that will be written in the report.
        /// </summary>
        public IList<TabularDataItemRow> CustomHeaders { get; private set; }
        /// <summary>
        /// Gets the points data.
        /// </summary>
        public IEnumerable<PointWaveform> PointsData { get; private set; }

        /// <summary>
        /// Gets or sets the type header of the complex waveform.
        /// </summary>
        protected TabularDataItemRow TypeHeader { get; set; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }

        /// <summary>
        /// The rows come out in this order: channel name (when it is present), sample count, type,
        /// and unit (when it is present). Every row has two cells per waveform.
        /// </summary>
        public IEnumerable<TabularDataItemRow> CollectWaveformHeaders()
        {
            var headers = new List<TabularDataItemRow>();
            // The channel row is written only when at least one waveform's channel differs from
            // Source, so a single-source trace leaves it out.
            if (PointsData.Any(x => x.ChannelName != Source))
            {
                headers.Add(new TabularDataItemRow(
                    Strings.ChannelName,
                    PointsData
                    // Following by a placeholder '' because there are two headers, for the type headers, X and Y.
                    .SelectMany(x => new[] { x.ChannelName, string.Empty })
                    .ToArray()));
            }

            headers.Add(new TabularDataItemRow(
                        "Sample Count",
                        PointsData
                        // Following by a placeholder '' because there are two headers, for the type headers,  X and Y.
                        .SelectMany(x => new[] { x.SampleCount.ToString(), string.Empty })
                        .ToArray()));

            // TypeHeader can be null only when the four-argument constructor is given null.
            if (TypeHeader != null)
            {
                headers.Add(TypeHeader);
            }
            var unitList = new List<string>();
            foreach (var item in PointsData)
            {
                // A null unit becomes empty so that each waveform still adds exactly two cells and
                // the columns stay aligned.
                unitList.Add(item.XAxisUnits.BaseUnits??string.Empty);
                unitList.Add(item.YAxisUnits.BaseUnits ?? string.Empty);
            }
            // When every unit is empty, the whole Unit row is left out rather than written blank.
            if (unitList.Any(x => !string.IsNullOrEmpty(x)))
            {
                headers.Add(new TabularDataItemRow(
                            "Unit",
                            unitList.ToArray()));
            }
            return headers;
        }
    }
}
