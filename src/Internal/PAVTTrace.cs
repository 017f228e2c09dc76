using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Phase and amplitude versus time trace: point waveforms against time for each entry of the
    /// repeated collection; the Y axis label follows the units of the first waveform.
    /// </summary>
    internal sealed class PAVTTrace : BaseTrace, IPointWaveformArrayTrace
    {
        private const double DefaultYAxisMinimum = -180.0;
        private const double DefaultYAxisMaximum = 180.0;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The X axis shows time under the given label.
        /// </summary>
        public PAVTTrace(
            IRepeatedAttributesCollection pavtWaveformTraceRepeatedAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(pavtWaveformTraceRepeatedAttributesCollection))
        {
            XAxisInformation = AxisInformationFactory.CreateXAxisInformation(xAxisLabel, AxisType.Double, Units.Seconds, AxisValueFormatterFactory.CreateSIValueFormatter());
            // The label and the value presenter read the units each time they are asked for.
            YAxisInformation = AxisInformationFactory.CreateYAxisInformation(
                new DelegateBasedLabelStrategy(GetYAxisUnitsLabel),
                AxisType.Double,
                Units.Absolute,
                new UnitLabelBasedValuePresenterStrategy(GetYAxisUnitsLabel),
                DefaultYAxisMinimum,
                DefaultYAxisMaximum,
                true,
                true);
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(XAxisInformation, YAxisInformation);
        }

        /// <summary>
        /// Gets the time axis information.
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

        /// <summary>
        /// Gets the units label of the first waveform of the first entry; empty before any data.
        /// </summary>
        private string GetYAxisUnitsLabel()
        {
            return GetDefaultTraceData().FirstOrDefault()?.YAxisUnits?.UnitsLabel ?? string.Empty;
        }
    }
}
