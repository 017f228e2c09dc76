using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace of point waveforms drawn with the given plot type, with both axes described by the
    /// given axis information. The data comes from a plot manager, a repeated collection or a
    /// single attribute.
    /// </summary>
    internal sealed class PointWaveformTrace : BaseTrace, IPointWaveformTrace, IPointWaveformArrayTrace
    {
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// Use this overload when a plot manager supplies the data and the plots.
        /// </summary>
        public PointWaveformTrace(
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            IXAxisInformation xAxisInformation,
            IYAxisInformation yAxisInformation,
            PlotType plotType,
            IPlotManager plotManager)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  plotManager)
        {
            XAxisInformation = xAxisInformation;
            YAxisInformation = yAxisInformation;
            PlotType = plotType;
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(xAxisInformation, yAxisInformation);
        }

        /// <summary>
        /// Use this overload when the data source is dynamic.
        /// </summary>
        public PointWaveformTrace(
            IRepeatedAttributesCollection traceRepeatedAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            IXAxisInformation xAxisInformation,
            IYAxisInformation yAxisInformation,
            PlotType plotType)
            : this(attributesDeterminingTraceAvailability, label, nameForConfigurationExchange, xAxisInformation, yAxisInformation, plotType, new EmptyPlotManager(traceRepeatedAttributesCollection))
        {
        }

        /// <summary>
        /// Use this overload when the data source is a single attribute.
        /// </summary>
        public PointWaveformTrace(
            IDriverAttribute traceAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            IXAxisInformation xAxisInformation,
            IYAxisInformation yAxisInformation,
            PlotType plotType)
            : this(attributesDeterminingTraceAvailability, label, nameForConfigurationExchange, xAxisInformation, yAxisInformation, plotType, new EmptyPlotManager(new List<IDriverAttribute> { traceAttribute }))
        {
        }

        /// <summary>
        /// Gets the X axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the Y axis information.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <summary>
        /// Gets the way the points are drawn.
        /// </summary>
        public PlotType PlotType { get; }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// The legend labels are read from the first leaf attributes, one for each of their plots.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(
            DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes(),
            TraceUtility.CollectPointWaveformPlotLegendLabels);

        /// <summary>
        /// Gets the point waveforms of the plots the user made visible when the plot manager holds
        /// plots, otherwise those of the first entry.
        /// </summary>
        public IEnumerable<PointWaveform> TraceData => SupportsMultiplePlotsSelection
            ? VisiblePlotDataAttributes.SelectMany(TraceUtility.CreatePointWaveforms).ToList()
            : GetDefaultTraceData();

        /// <summary>
        /// Gets the point waveforms of the entry the selected indices name.
        /// </summary>
        public PointWaveform[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return DataAttributesCollection.CollectAttributes(selectedIndexValues).SelectMany(TraceUtility.CreatePointWaveforms).ToArray();
        }

        /// <summary>
        /// Gets the point waveforms of the first entry.
        /// </summary>
        public PointWaveform[] GetDefaultTraceData()
        {
            return DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().SelectMany(TraceUtility.CreatePointWaveforms).ToArray();
        }

        /// <inheritdoc />
        IEnumerable<PointWaveform> IPointWaveformArrayTrace.GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues) => GetTraceDataForSelectedIndices(selectedIndexValues);

        /// <inheritdoc />
        IEnumerable<PointWaveform> IPointWaveformArrayTrace.GetDefaultTraceData() => GetDefaultTraceData();

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return TraceUtility.CreatePointWaveformArrayTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the point waveforms of each entry with an X and a Y column for each waveform.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            return CollectRepeatedTraceDataItem(
                TraceUtility.CreatePointWaveforms,
                (pointWaveforms, dataItemParent) => new PointsArrayDataItem(Label, pointWaveforms, dataItemParent),
                parent);
        }
    }
}
