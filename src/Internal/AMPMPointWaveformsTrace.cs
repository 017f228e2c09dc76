using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// AM-PM trace of point waveforms against input power, with a Y axis of the given label,
    /// units and default range.
    /// </summary>
    internal sealed class AMPMPointWaveformsTrace : BaseTrace, IAMPMPointWaveformsTrace
    {
        private readonly string _yAxisDataLabel;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The Y data label names the Y column of each waveform when the data is exported.
        /// </summary>
        public AMPMPointWaveformsTrace(
            IDriverAttribute pointWaveformsAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string yAxisLabel,
            string yAxisDataLabel,
            string traceLabel,
            Units unit,
            double yAxisMinimumValue,
            double yAxisMaximumValue,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  traceLabel,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(new List<IDriverAttribute> { pointWaveformsAttribute }))
        {
            YAxisLabel = yAxisLabel;
            _yAxisDataLabel = yAxisDataLabel;
            _graphConfiguration = new DefaultGraphConfiguration(yAxisMinimumValue, yAxisMaximumValue, unit, true, false, new DoubleXAxisGraphConfiguration(Units.DecibelMilliwatts, 4));
        }

        /// <summary>
        /// Gets the Y axis label.
        /// </summary>
        public string YAxisLabel { get; }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// The legend labels are read from the data attribute, one for each of its plots.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(
            DataAttributesCollection.CollectAttributesForCurrentIndex(false),
            TraceUtility.CollectPointWaveformPlotLegendLabels);

        /// <summary>
        /// Gets the point waveforms that hold samples.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceData()
        {
            return DataAttributesCollection.CollectAttributesForCurrentIndex(false).SelectMany(TraceUtility.CreatePointWaveforms).ToList();
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new AMPMPointWaveformsTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the point waveforms; each waveform's columns are named after the input power
        /// and the Y data label.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var pointWaveforms = GetTraceData().ToList();
            if (!pointWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            var typeHeader = new TabularDataItemRow("Type", pointWaveforms.SelectMany(_ => new[] { Strings.AMPMPointWaveformsXAxisLabel, _yAxisDataLabel }).ToArray());
            return new PointsArrayDataItem(Label, pointWaveforms, typeHeader, parent).ToEnumerable();
        }
    }
}
