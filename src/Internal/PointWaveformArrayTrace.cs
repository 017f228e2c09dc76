using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace of point waveforms, one line plot for each legend label, with both axes described by
    /// the given axis information.
    /// </summary>
    internal sealed class PointWaveformArrayTrace : BaseTrace, IPointWaveformArrayTrace
    {
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The default Y range, unit and auto scale of the graph come from the Y axis information.
        /// </summary>
        public PointWaveformArrayTrace(
            IEnumerable<IDriverAttribute> dataAttributes,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            IXAxisInformation xAxisInformation,
            IYAxisInformation yAxisInformation,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(dataAttributes))
        {
            XAxisInformation = xAxisInformation;
            YAxisInformation = yAxisInformation;
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(xAxisInformation, yAxisInformation);
        }

        /// <summary>
        /// Gets the X axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the Y axis information.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// The legend labels are read from the first leaf attributes, one for each of their plots.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(
            DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes(),
            TraceUtility.CollectPointWaveformPlotLegendLabels);

        /// <summary>
        /// Gets the point waveforms of the entry the selected indices name.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return DataAttributesCollection.CollectAttributes(selectedIndexValues).SelectMany(TraceUtility.CreatePointWaveforms).ToList();
        }

        /// <summary>
        /// Gets the point waveforms of the first entry.
        /// </summary>
        public IEnumerable<PointWaveform> GetDefaultTraceData()
        {
            return DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().SelectMany(TraceUtility.CreatePointWaveforms).ToList();
        }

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
