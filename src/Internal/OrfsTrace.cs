using System.Collections.Generic;
using System.Linq;
using AxisStrings = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Output RF spectrum trace: point waveforms of power against offset frequency, with the Y
    /// axis units and label fixed by the caller.
    /// </summary>
    internal sealed class OrfsTrace : BaseTrace, IOrfsTrace, IPointWaveformArrayTrace
    {
        private const double DefaultYAxisMinimum = -120.0;
        private const double DefaultYAxisMaximum = 0.0;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// Use this overload when the data source is dynamic.
        /// </summary>
        public OrfsTrace(
            IRepeatedAttributesCollection orfsTraceRepeatedAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            Units yAxisUnits,
            string yAxisLabel,
            string label,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(orfsTraceRepeatedAttributesCollection))
        {
            YAxisLabel = yAxisLabel;
            XAxisInformation = AxisInformationFactory.CreateXAxisInformation(AxisStrings.Hz, AxisType.Double, Units.Hertz, AxisValueFormatterFactory.CreateSIValueFormatter());
            // A label starting with "dB" gets the decibel value presenter.
            YAxisInformation = AxisInformationFactory.CreateYAxisInformation(
                new DefaultLabelStrategy(yAxisLabel),
                AxisType.Double,
                yAxisUnits,
                new UnitLabelBasedValuePresenterStrategy(() => yAxisLabel),
                DefaultYAxisMinimum,
                DefaultYAxisMaximum);
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(XAxisInformation, YAxisInformation);
        }

        /// <summary>
        /// Use this overload when the data source is a single attribute.
        /// </summary>
        public OrfsTrace(
            IDriverAttribute orfsTraceAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            Units yAxisUnits,
            string yAxisLabel,
            string label,
            string nameForConfigurationExchange)
            : this(CreateDefaultTraceCollection(new List<IDriverAttribute> { orfsTraceAttribute }), attributesDeterminingTraceAvailability, yAxisUnits, yAxisLabel, label, nameForConfigurationExchange)
        {
        }

        /// <summary>
        /// Gets the Y axis label.
        /// </summary>
        public string YAxisLabel { get; }

        /// <summary>
        /// Gets the offset frequency axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the power axis information.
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
